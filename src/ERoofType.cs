/// <summary>
/// Roof shapes: a single pitch or a double pitch.
/// </summary>
public enum ERoofType
{
    SinglePitch,
    DoublePitch
}
