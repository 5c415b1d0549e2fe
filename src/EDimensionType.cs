/// <summary>
/// Which dimension a value measures: width, length or height.
/// </summary>
public enum EDimensionType
{
    Width,
    Length,
    Height
}
