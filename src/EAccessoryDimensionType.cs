/// <summary>
/// Kinds of accessory dimension; SideWallBaySpacings builds its spacings as Range.
/// </summary>
public enum EAccessoryDimensionType
{
    IntRange,
    Range
}
