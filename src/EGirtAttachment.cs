/// <summary>
/// Two girt attachment sides: Bottom is 0, Top is 1.
/// </summary>
public enum EGirtAttachment
{
    Bottom,
    Top
}
