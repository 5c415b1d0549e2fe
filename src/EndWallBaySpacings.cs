using System;
using System.Collections.Generic;

/// <summary>
/// One choice of end wall bays: a spacing pattern, e.g. 4|4 for two equal bays, stretched by
/// Compute to the building width so the bays always add up to it.
/// </summary>
[Serializable]
public class EndWallBaySpacings
{
    #region Serializable fields
    public List<float> baySpacingPattern = new List<float>();
    #endregion

    #region Public methods
    public List<float> BaySpacings { get { return m_oBaySpacings; } }

    /// <summary>
    /// Example: the pattern 6|6 on a width of 15 gives 7.5 and 7.5. The last bay takes what is left,
    /// so the sum is the width exactly.
    /// </summary>
    public void Compute()
    {
        float fWidth = BuildingShapeAndDimensions.Instance.Width;
        float fPatternLength = 0;
        foreach (float fSpacing in baySpacingPattern)
            fPatternLength += fSpacing;

        m_oBaySpacings.Clear();
        float fRemainingWidth = fWidth;
        for (int i = 0; i < baySpacingPattern.Count - 1; ++i)
        {
            float fBaySpacing = baySpacingPattern[i] * fWidth / fPatternLength;
            m_oBaySpacings.Add(fBaySpacing);
            fRemainingWidth -= fBaySpacing;
        }
        if (baySpacingPattern.Count > 0)
            m_oBaySpacings.Add(fRemainingWidth);
    }
    #endregion

    #region Private variables
    List<float> m_oBaySpacings = new List<float>();
    #endregion
}
