/*
 * Stamps the data with the current local time as text at each save; loading does nothing with it.
 */
using System;
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Storage/Storage_ProjectDateTime")]
public class Storage_ProjectDateTime : StorageHandlerGeneric<ProjectData_ProjectDateTime> {
    protected override void BeforeSave(ProjectData_ProjectDateTime a_rProjectData) {
        // DateTime.ToString formats with the current culture.
        a_rProjectData.dateTime = DateTime.Now.ToString();
    }

    protected override void AfterLoad(ProjectData_ProjectDateTime a_rProjectData) { }
}
