/// <summary>
/// Panel genres with fixed values: roof is 0, wall is 1.
/// </summary>
public enum EPanelGenre
{
    Roof = 0,
    Wall = 1
}
