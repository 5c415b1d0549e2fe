/// <summary>
/// The six surfaces: Front, Left, Back, Right, then both roof sides.
/// </summary>
public enum ESurface
{
    Front,
    Left,
    Back,
    Right,
    RoofLeft,
    RoofRight
}
