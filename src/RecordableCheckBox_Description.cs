/*
 * Saved state of a check box field: whether it is checked.
 */
using System;

[Serializable]
public class RecordableCheckBox_Description : RecordableField_Description {
    public bool check;
}
