using UnityEngine;

/// <summary>
/// The values a dimension may take: any value in [rangeMin, RangeMax] for Range, only whole values
/// in it for IntRange. An infinite RangeMax leaves the range open upward.
/// </summary>
public class AccessoryDimension
{
	#region Interface
	public EAccessoryDimensionType dimensionType = EAccessoryDimensionType.Range;
	public float rangeMin = 0.0f;

	public float RangeMax
	{
		get { return m_fRangeMax; }
		set { m_fRangeMax = value; }
	}

	/// <summary>
	/// The small tolerance absorbs float sums, e.g. bay spacings built from 0.1 steps.
	/// </summary>
	public bool ObeyConstraint(float a_fValue)
	{
		if (a_fValue < rangeMin - mc_fTolerance || a_fValue > m_fRangeMax + mc_fTolerance)
		{
			return false;
		}
		if (dimensionType == EAccessoryDimensionType.IntRange)
		{
			return Mathf.Abs(a_fValue - Mathf.Round(a_fValue)) <= mc_fTolerance;
		}
		return true;
	}
	#endregion

	#region Private
	const float mc_fTolerance = 0.001f;
	private float m_fRangeMax = float.PositiveInfinity;
	#endregion
}
