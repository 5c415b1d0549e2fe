/*
 * Stamps the saved data with the version number from Parameters_VersionInfos; loading leaves it
 * unused.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Storage/Storage_Version")]
public class Storage_Version : StorageHandlerGeneric<ProjectData_Version> {
    protected override void BeforeSave(ProjectData_Version a_rProjectData) {
        a_rProjectData.versionNumber = Parameters_VersionInfos.Instance.VersionNumber;
    }

    protected override void AfterLoad(ProjectData_Version a_rProjectData) { }
}
