/// <summary>
/// Which end wall is meant: the front or the back.
/// </summary>
public enum EEndWallType
{
    Front,
    Back
}
