/// <summary>
/// Holds the project name; ProjectStorage.GetProjectName finds it by the XML element name
/// projectName.
/// </summary>
public class ProjectData_ProjectInfos {
    public string projectName = string.Empty;
}
