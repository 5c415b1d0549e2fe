/// <summary>
/// Application modes; None is 0 and the others follow in order.
/// </summary>
public enum EMode
{
    None = 0,
    PressStart,
    Starting,
    Dimensions,
    Orbital,
    Surface,
    Bays
}
