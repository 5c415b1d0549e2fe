/// <summary>
/// Mode categories in unlock order: ProjectCategoryTabs compares them as integers, Undefined (-1)
/// lowest.
/// </summary>
public enum EModeCategory
{
    Undefined = -1,
    Splash,
    Project,
    Location,
    Dimensions,
    SubSurface,
    Configuration,
    Structure
}
