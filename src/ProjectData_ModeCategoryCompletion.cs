/// <summary>
/// Holds the last unlocked mode category, which its handler clamps in both directions.
/// </summary>
public class ProjectData_ModeCategoryCompletion {
    public EModeCategory lastUnlockedModeCategory;
}
