/*
 * Splits one bay into stacked areas bounded by consecutive girt heights, linking each area to the
 * girts below and above it.
 */
using System.Collections.Generic;
using UnityEngine;

public class InterGirtsAreas
{
	#region Construction
	public InterGirtsAreas(BuildingSurface a_rSurface, BuildingSurfaceBay a_rBay)
	{
		m_rSurface = a_rSurface;
		m_rBay = a_rBay;
	}
	#endregion
	
	#region Interface
	public List<InterGirtsArea> InterGirtsAreaList { get { return m_oInterGirtsAreas; } }
	public BuildingSurface Surface { get { return m_rSurface; } }
	public BuildingSurfaceBay Bay { get{ return m_rBay; } }

	/// <summary>
	/// With heights [1, 3], bottom 0 and top 5, this makes areas [0,1] (null, girt 0), [1,3] (girt
	/// 0, girt 1) and [3,5] (girt 1, null). There is always one more area than there are heights.
	/// An empty list gives a single area with no girts. a_rGirts must have at least as many entries
	/// as there are heights.
	/// </summary>
	public void Initialize(List<float> a_oStandardGirtsHeights, List<Girt> a_rGirts, float a_fSurfaceBottom, float a_fSurfaceTop, float a_fColumnsHalfSize)
	{
		float l_fLength = m_rBay.bayLength;
		
		m_oInterGirtsAreas.Clear();
		
		float l_fBottom = a_fSurfaceBottom;
		int l_iIndex = 0;
		Girt l_rBottomGirt = null;
		Girt l_rTopGirt = null;
		foreach(float l_fTop in a_oStandardGirtsHeights)
		{
			l_rTopGirt = a_rGirts[l_iIndex];
			m_oInterGirtsAreas.Add(new InterGirtsArea(m_rSurface, m_rBay, l_fBottom, l_fTop, l_fLength, a_fColumnsHalfSize, l_rBottomGirt, l_rTopGirt));
			l_fBottom = l_fTop;
			l_rBottomGirt = l_rTopGirt;
			++l_iIndex;
		}
		
		m_oInterGirtsAreas.Add(new InterGirtsArea(m_rSurface, m_rBay, l_fBottom, a_fSurfaceTop, l_fLength, a_fColumnsHalfSize, l_rBottomGirt, null));
	}
	#endregion
	
	#region Private
	private List<InterGirtsArea> m_oInterGirtsAreas = new List<InterGirtsArea>();
	private BuildingSurface m_rSurface;
	private BuildingSurfaceBay m_rBay;
	#endregion
}
