/// <summary>
/// Surface types; Count, last, equals the number of types before it (3).
/// </summary>
public enum ESurfaceType
{
    EndWall,
    SideWall,
    Roof,
    Count
}
