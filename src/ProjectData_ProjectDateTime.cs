/// <summary>
/// Holds the local save time as text; its handler never restores it.
/// </summary>
public class ProjectData_ProjectDateTime {
    public string dateTime;
}
