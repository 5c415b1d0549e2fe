/// <summary>
/// Three braced bay kinds: Cross, Left and Right.
/// </summary>
public enum EBracedBayType
{
    Cross,
    Left,
    Right
}
