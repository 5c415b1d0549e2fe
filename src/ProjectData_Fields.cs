/*
 * Stores recorded form fields as typed descriptions and moves them between those descriptions and
 * live UI field references. SaveFrom rebuilds the list from the references and skips any reference
 * that produces no description. LoadTo matches descriptions to references by field ID and resets a
 * reference to its default when it has no match or its load fails.
 */
using System.Collections.Generic;

public class ProjectData_Fields {
    public List<RecordableField_Description> fields = new List<RecordableField_Description>();

    public void SaveFrom(List<RecordableField_Reference> a_rFieldReferences) {
        // Clearing first keeps descriptions from an earlier save out of the list.
        fields.Clear();

        foreach (RecordableField_Reference t_oRecordableField in a_rFieldReferences) {
            RecordableField_Description t_oDescription = t_oRecordableField.CreateDescription();
            if (t_oDescription != null)
                fields.Add(t_oDescription);
        }
    }

    public void LoadTo(List<RecordableField_Reference> a_rFieldReferences) {
        Dictionary<string, RecordableField_Description> t_oIdToFieldsDictinary = new Dictionary<string, RecordableField_Description>();
        foreach (RecordableField_Description t_oField in fields) {
            // Dictionary.Add throws if two saved descriptions share a field ID, so saved IDs must
            // be unique.
            t_oIdToFieldsDictinary.Add(t_oField.fieldID, t_oField);
        }

        foreach (RecordableField_Reference t_oRecordableField in a_rFieldReferences) {
            RecordableField_Description t_oLoadedFieldDescription;
            bool t_bLoadFail = false;
            if (t_oIdToFieldsDictinary.TryGetValue(t_oRecordableField.fieldID, out t_oLoadedFieldDescription)) {
                if (!t_oRecordableField.LoadDescription(t_oLoadedFieldDescription))
                    t_bLoadFail = true;
            }
            else {
                // No field description was saved under this ID
                t_bLoadFail = true;
            }

            if (t_bLoadFail) {
                t_oRecordableField.SetDefault();
            }
        }
    }
}
