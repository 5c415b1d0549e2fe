/// <summary>
/// Holds the selected size category, which is restored through SizeCategory on load.
/// </summary>
public class ProjectData_SizeCategory {
    public ESizeCategory sizeCategory;
}
