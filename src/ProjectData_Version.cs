/// <summary>
/// Holds the version number stamped at save; its handler does not read it back.
/// </summary>
public class ProjectData_Version {
    public string versionNumber = string.Empty;
}
