/*
 * Base for saved field states, keyed by the field ID that is matched on load.
 */
using System;

[Serializable]
public class RecordableField_Description {
    public string fieldID;
}
