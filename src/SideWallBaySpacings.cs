using System;

/// <summary>
/// Side wall bay spacing limits of one size category: inner bays and the two extremity bays.
/// </summary>
[Serializable]
public class SideWallBaySpacings
{
    #region Serializable fields
    public float baySpacingMin;
    public float baySpacingMax;
    public float extremityBaySpacingMin;
    public float extremityBaySpacingMax;
    public float defaultInnerBaySpacing;
    #endregion

    #region Public methods
    /// <summary>
    /// Built from the current limits at each access, so it always follows the fields.
    /// </summary>
    public AccessoryDimension SideWallBaySpacingDimension { get { return CreateRange(baySpacingMin, baySpacingMax); } }
    public AccessoryDimension SideWallExtremityBaySpacingDimension { get { return CreateRange(extremityBaySpacingMin, extremityBaySpacingMax); } }
    #endregion

    #region Private methods
    static AccessoryDimension CreateRange(float a_fMin, float a_fMax)
    {
        return new AccessoryDimension() { dimensionType = EAccessoryDimensionType.Range, rangeMin = a_fMin, RangeMax = a_fMax };
    }
    #endregion
}
