/// <summary>
/// Panel types: Default is 0, followed by LPA and POLAR.
/// </summary>
public enum EPanelType
{
    Default,
    LPA,
    POLAR
}
