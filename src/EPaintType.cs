/// <summary>
/// Paint finishes: standard, metallic or matt.
/// </summary>
public enum EPaintType
{
    Standard,
    Metallic,
    Matt
}
