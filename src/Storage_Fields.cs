/*
 * Hands the configured field references to ProjectData_Fields, which records them before save and
 * restores or resets them after load.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Storage/Storage_Fields")]
public class Storage_Fields : StorageHandlerGeneric<ProjectData_Fields> {
    public List<RecordableField_Reference> fields;

    protected override void BeforeSave(ProjectData_Fields a_rProjectData) {
        a_rProjectData.SaveFrom(fields);
    }

    protected override void AfterLoad(ProjectData_Fields a_rProjectData) {
        a_rProjectData.LoadTo(fields);
    }
}
