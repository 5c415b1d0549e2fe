using System.Globalization;

public static class DimensionUtility
{
    /// <summary>
    /// For example 12.345 gives "12.35 m".
    /// </summary>
    public static string MetersToString_CentimetersPrecison(float a_fMeters)
    {
        return a_fMeters.ToString("0.00", CultureInfo.InvariantCulture) + " m";
    }
}
