/*
 * Represents the span of one bay between two girts, or between a girt and the surface edge,
 * holding studs along the bay length. Each attached accessory reserves an accessory stud centred
 * on it, and the accessory-to-stud map lets Detach and GetAccessoryStud find that stud again.
 */
using System.Collections.Generic;
using UnityEngine;

public class InterGirtsArea
{
	#region Construction
	public InterGirtsArea(BuildingSurface a_rSurface, BuildingSurfaceBay a_rBay, float a_fBottom, float a_fTop, float a_fLength, float a_fColumnsHalfWidth, Girt a_rBottomGirt, Girt a_rTopGirt)
	{
		m_fBottom = a_fBottom;
		m_fTop = a_fTop;
		// Studs span from 0 to the bay length and start with one column stud at each end.
		m_oStuds = new Studs(0, a_fLength, a_fColumnsHalfWidth);
		m_rBay = a_rBay;
		m_rSurface = a_rSurface;
		m_rBottomGirt = a_rBottomGirt;
		m_rTopGirt = a_rTopGirt;
	}
	#endregion
	
	#region Interface
	public Studs Studs { get { return m_oStuds; } }
	public float Bottom { get { return m_fBottom; } }
	public float Top { get { return m_fTop; } }	
	public BuildingSurface Surface { get { return m_rSurface; } }
	public BuildingSurfaceBay Bay { get{ return m_rBay; } }
	public Girt BottomGirt { get { return m_rBottomGirt; } }
	public Girt TopGirt { get { return m_rTopGirt; } }

	/// <summary>
	/// If the accessory is already attached, no second stud is added and the new centre and width
	/// are ignored. Returns false only for a null accessory.
	/// </summary>
	public bool Attach(Accessory a_rAccessory, float a_fCenter, float a_fForbiddenZoneWidth)
	{
		if (a_rAccessory == null)
		{
			return false;
		}
		
		if (!m_oAttachedAccessories.Contains(a_rAccessory))
		{
			m_oAttachedAccessories.Add(a_rAccessory);
			
			AddAccessoryForbiddenZone(a_rAccessory, a_fCenter, a_fForbiddenZoneWidth);
		}
		
		RemoveNullAccessory();

		return true;
	}
	
	/// <summary>
	/// Removes the accessory's stud through the map. Detaching an accessory that was never attached
	/// does nothing.
	/// </summary>
	public void Detach(Accessory a_rAccessory)
	{
		RemoveNullAccessory();

		m_oAttachedAccessories.Remove(a_rAccessory);

		RemoveAccessoryForbiddenZone(a_rAccessory);
	}

	/// <summary>
	/// Returns null when the accessory has no stud in this area.
	/// </summary>
	public Stud GetAccessoryStud(Accessory a_rAccessory)
	{
		Stud l_stud = null;
	
		if (m_oAttachedAccessoriesStuds.TryGetValue(a_rAccessory, out l_stud))
		{
			return l_stud;
		}
		
		return null;
	}
	#endregion
	
	#region Private
	private void RemoveNullAccessory()
	{
		m_oAttachedAccessories.RemoveAll(item => item == null);
	}
	
	private void AddAccessoryForbiddenZone(Accessory a_rAccessory, float a_fCenter, float a_fForbiddenZoneWidth)
	{
		Stud l_stud = m_oStuds.AddStud_Center(a_fCenter, a_fForbiddenZoneWidth, EStudType.Accessory);
		// The Contains check in Attach keeps this Dictionary.Add from getting a duplicate key.
		m_oAttachedAccessoriesStuds.Add(a_rAccessory, l_stud);
	}
	
	private void RemoveAccessoryForbiddenZone(Accessory a_rAccessory)
	{
		Stud l_stud = null;
	
		if (m_oAttachedAccessoriesStuds.TryGetValue(a_rAccessory, out l_stud))
		{
			m_oStuds.RemoveStud(l_stud);
			m_oAttachedAccessoriesStuds.Remove(a_rAccessory);
		}
		m_oAttachedAccessories.Remove(a_rAccessory);
	}

	private List<Accessory> m_oAttachedAccessories = new List<Accessory>();
	private Dictionary<Accessory, Stud> m_oAttachedAccessoriesStuds = new Dictionary<Accessory, Stud>();
	
	private float m_fBottom;
	private float m_fTop;
	private Studs m_oStuds;
	
	BuildingSurface m_rSurface;
	BuildingSurfaceBay m_rBay;
	Girt m_rBottomGirt;
	Girt m_rTopGirt;
	#endregion
}
