/*
 * Holds the girts of one bay and the areas between them. Initialize builds the girts from the
 * standard heights first, then builds the areas from the same heights and the new girt list, so
 * the girts must exist before the areas are made.
 */
using System.Collections.Generic;
using UnityEngine;

public class BayFrames
{
	#region Construction
	public BayFrames(BuildingSurface a_rSurface, BuildingSurfaceBay a_rBay)
	{
		m_rBay = a_rBay;
		m_oGirts = new Girts(a_rSurface, m_rBay);		
		m_oInterGirtsAreas = new InterGirtsAreas(a_rSurface, m_rBay);
	}
	#endregion
	
	#region Interface
	public Girts Girts { get { return m_oGirts; } }
	public InterGirtsAreas InterGirtsAreas { get { return m_oInterGirtsAreas; } }

	public void Initialize(List<float> a_oStandardGirtsHeights, float a_fSurfaceBottom, float a_fSurfaceTop)
	{
		m_oGirts.Initialize(a_oStandardGirtsHeights);
		// Every area gets 0.2 as its column half size, which sets the width of the column studs at
		// each end.
		m_oInterGirtsAreas.Initialize(a_oStandardGirtsHeights, m_oGirts.GirtList, a_fSurfaceBottom, a_fSurfaceTop, 0.2f);
	}
	#endregion
	
	#region Private
	private Girts m_oGirts;
	private InterGirtsAreas m_oInterGirtsAreas;
	private BuildingSurfaceBay m_rBay;
	#endregion
}
