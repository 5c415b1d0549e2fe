/*
 * Saved state of a text field: its current text.
 */
using System;

[Serializable]
public class RecordableTextField_Description : RecordableField_Description {
    public string text;
}
