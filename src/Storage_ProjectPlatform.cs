/*
 * Records the name of the Application.platform value at each save; loading does not use it.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Storage/Storage_ProjectPlatform")]
public class Storage_ProjectPlatform : StorageHandlerGeneric<ProjectData_ProjectPlatform> {
    protected override void BeforeSave(ProjectData_ProjectPlatform a_rProjectData) {
        a_rProjectData.platform = Application.platform.ToString();
    }

    protected override void AfterLoad(ProjectData_ProjectPlatform a_rProjectData) { }
}
