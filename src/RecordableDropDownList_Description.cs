/*
 * Saved state of a dropdown field: the name of its selected item.
 */
using System;

[Serializable]
public class RecordableDropDownList_Description : RecordableField_Description {
    public string selectedItemName;
}
