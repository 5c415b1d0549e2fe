// Replacement for the gk framework's gkSegment1DUtility, written from this project's callers: 1-D segment tests.
public static class gkSegment1DUtility
{
    public static bool SegmentIntersectsSegment_MinMax(float a_fMin1, float a_fMax1, float a_fMin2, float a_fMax2, float a_fTolerance)
    {
        return a_fMin1 <= a_fMax2 + a_fTolerance && a_fMin2 <= a_fMax1 + a_fTolerance;
    }

    public static bool SegmentContainsPoint_MinMax(float a_fMin, float a_fMax, float a_fValue)
    {
        return a_fMin <= a_fValue && a_fValue <= a_fMax;
    }
}
