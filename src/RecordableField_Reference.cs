/*
 * Links a field ID to one UI control (a text field, check box or dropdown) and converts that
 * control's state to and from a typed description. Saving and resetting use the first non-null
 * control in that order, while loading picks the control by the description's type.
 * ProjectData_Fields calls CreateDescription on save, and LoadDescription or SetDefault on load.
 */
using System;
using UnityEngine;

[Serializable]
public class RecordableField_Reference {
    public string fieldID;
    public TextField textField;
    public CheckBox checkBox;
    public DropdownList dropDownList;

    /// <summary>
    /// Returns null when no control is assigned, and ProjectData_Fields then leaves the field out.
    /// </summary>
    public RecordableField_Description CreateDescription() {
        RecordableField_Description t_oDescription = null;
        if (textField != null) {
            t_oDescription = new RecordableTextField_Description() { text = textField.Text };
        }
        else if (checkBox != null) {
            t_oDescription = new RecordableCheckBox_Description() { check = checkBox.Check };
        }
        else if (dropDownList != null) {
            t_oDescription = new RecordableDropDownList_Description() { selectedItemName = dropDownList.SelectedItemName };
        }

        if (t_oDescription != null)
            t_oDescription.fieldID = fieldID;

        return t_oDescription;
    }

    /// <summary>
    /// Returns true only when the description's type has a matching assigned control. For example,
    /// a check box description on a reference with only a text field returns false, which leads
    /// ProjectData_Fields to call SetDefault.
    /// </summary>
    public bool LoadDescription(RecordableField_Description a_rFieldDescription) {
        if (a_rFieldDescription is RecordableTextField_Description) {
            RecordableTextField_Description t_oTextFieldDescription = (a_rFieldDescription as RecordableTextField_Description);
            if (textField != null) {
                textField.Text = t_oTextFieldDescription.text;
                return true;
            }
        }
        else if (a_rFieldDescription is RecordableCheckBox_Description) {
            RecordableCheckBox_Description t_oCheckBoxDescription = (a_rFieldDescription as RecordableCheckBox_Description);
            if (checkBox != null) {
                checkBox.Check = t_oCheckBoxDescription.check;
                return true;
            }
        }
        else if (a_rFieldDescription is RecordableDropDownList_Description) {
            RecordableDropDownList_Description t_oDropdownListDescription = (a_rFieldDescription as RecordableDropDownList_Description);
            if (dropDownList != null) {
                dropDownList.SelectedItemName = t_oDropdownListDescription.selectedItemName;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Resets only the first assigned control, in the same order CreateDescription uses, and does
    /// nothing when no control is assigned.
    /// </summary>
    public void SetDefault() {
        if (textField != null) {
            textField.Text = string.Empty;
        }
        else if (checkBox != null) {
            checkBox.check = false;
        }
        else if (dropDownList != null) {
            dropDownList.SelectedItemName = string.Empty;
        }
    }
}
