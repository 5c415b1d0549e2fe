/*
 * Keeps the girts of one surface bay in a list, with a parallel list holding each girt's snap
 * anchor. Initialize rebuilds both lists, one girt per height and in the same order, and
 * accessories attach through a girt index.
 */
using System.Collections.Generic;
using UnityEngine;

public class Girts
{
	#region Construction
	public Girts(BuildingSurface a_rSurface, BuildingSurfaceBay a_rBay)
	{
		m_rSurface = a_rSurface;
		m_rBay = a_rBay;
	}
	#endregion
	
	#region Interface
	public List<Girt> GirtList { get { return m_oGirts; } }
	public List<SnapAnchor> Anchors { get { return m_oGirtsAnchors; } }
	public BuildingSurface Surface { get { return m_rSurface; } }
	public BuildingSurfaceBay Bay { get { return m_rBay; } }

	/// <summary>
	/// The index is not checked, so it must be within GirtList. Returns null when the girt refuses
	/// the accessory, for example because of a side conflict.
	/// </summary>
	public Girt AttachAccessoryToGirt(Accessory a_rAccessory, int a_iGirtIndex, EGirtAttachment a_eGirtAttachment)
	{
		Girt l_oGirt = m_oGirts[a_iGirtIndex];
	
		if (l_oGirt.Attach(a_rAccessory, a_eGirtAttachment))
		{
			return l_oGirt;
		}
		
		return null;
	}
	
	public void Initialize(List<float> a_oStandardGirtsHeights)
	{
		// Both lists are cleared together so that anchor i always belongs to girt i.
		m_oGirts.Clear();
		m_oGirtsAnchors.Clear();
		foreach(float l_fHeight in a_oStandardGirtsHeights)
		{
			Girt l_oGirt= new Girt(l_fHeight, this);
			m_oGirts.Add(l_oGirt);
			m_oGirtsAnchors.Add(l_oGirt.Anchor);
		}
	}
	#endregion
	
	#region Private
	private List<SnapAnchor> m_oGirtsAnchors = new List<SnapAnchor>();
	private List<Girt> m_oGirts = new List<Girt>();
	private BuildingSurface m_rSurface;
	private BuildingSurfaceBay m_rBay;
	#endregion
}
