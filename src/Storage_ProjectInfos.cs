/*
 * Moves the project name between ProjectInfos and the saved data, where
 * ProjectStorage.GetProjectName also reads it from the XML.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Storage/Storage_ProjectInfos")]
public class Storage_ProjectInfos : StorageHandlerGeneric<ProjectData_ProjectInfos> {
    protected override void BeforeSave(ProjectData_ProjectInfos a_rProjectData) {
        a_rProjectData.projectName = ProjectInfos.Instance.ProjectName;
    }

    protected override void AfterLoad(ProjectData_ProjectInfos a_rProjectData) {
        ProjectInfos.Instance.ProjectName = a_rProjectData.projectName;
    }
}
