/// <summary>
/// Holds the name of the runtime platform recorded at each save.
/// </summary>
public class ProjectData_ProjectPlatform {
    public string platform = string.Empty;
}
