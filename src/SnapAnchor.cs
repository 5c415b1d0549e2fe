using UnityEngine;

/// <summary>
/// A 1-D range [Min, Max] that accessories snap against (girt heights, studs, forbidden zones).
/// </summary>
public class SnapAnchor
{
	#region Construction
	public static SnapAnchor CreateSnapAnchor_MinMax(float a_fMin, float a_fMax)
	{
		SnapAnchor l_oAnchor = new SnapAnchor();
		l_oAnchor.Set_UnorderedRangeBounds(a_fMin, a_fMax);
		return l_oAnchor;
	}

	public static SnapAnchor CreateSnapAnchor_Center(float a_fCenter, float a_fWidth)
	{
		SnapAnchor l_oAnchor = new SnapAnchor();
		l_oAnchor.Set_Center(a_fCenter, a_fWidth);
		return l_oAnchor;
	}
	#endregion

	#region Interface
	public float Min { get { return m_fMin; } }
	public float Max { get { return m_fMax; } }

	public void Set_UnorderedRangeBounds(float a_fBoundA, float a_fBoundB)
	{
		m_fMin = Mathf.Min(a_fBoundA, a_fBoundB);
		m_fMax = Mathf.Max(a_fBoundA, a_fBoundB);
	}

	public void Set_Center(float a_fCenter, float a_fWidth)
	{
		Set_UnorderedRangeBounds(a_fCenter - a_fWidth * 0.5f, a_fCenter + a_fWidth * 0.5f);
	}

	public void Offset(float a_fOffset)
	{
		m_fMin += a_fOffset;
		m_fMax += a_fOffset;
	}

	/// <summary>
	/// Shrinks the range by the reduction on each side; a range narrower than twice the reduction
	/// collapses to its centre.
	/// </summary>
	public void Reduce(float a_fReduction)
	{
		float l_fHalfWidth = Mathf.Max(0.0f, (m_fMax - m_fMin) * 0.5f - a_fReduction);
		Set_Center((m_fMin + m_fMax) * 0.5f, 2.0f * l_fHalfWidth);
	}
	#endregion

	#region Private
	private float m_fMin;
	private float m_fMax;
	#endregion
}
