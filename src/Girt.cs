/*
 * Models one girt at a standard height that accessories can attach to from above or below. All
 * accessories on a girt share one attachment side, and the girt's snap anchor is rebuilt after
 * each attach or detach. The anchor is the same object the parent Girts lists, so changes show up
 * there too.
 */
using System.Collections.Generic;
using UnityEngine;

public class Girt
{
	#region Private
	private bool m_bHasAtLeastOneAccessoryAttached;
	private EGirtAttachment m_eGirtAttachment;
	private float m_fStandardGirtHeight;
	private Girts m_rGirts;
	private List<Accessory> m_oAttachedAccessories = new List<Accessory>();
	private SnapAnchor m_oAnchor = new SnapAnchor();
	#endregion
	
	#region Construction
	public Girt(float a_fGirtHeight, Girts a_rGirts)
	{
		m_fStandardGirtHeight = a_fGirtHeight;
		m_rGirts = a_rGirts;
		UpdateAnchor();
	}
	#endregion

	#region Interface
	public SnapAnchor Anchor { get { return m_oAnchor; } }
	public Girts Girts {get { return m_rGirts; }}
	public bool HasAtLeastOneAccessoryAttached { get { return m_bHasAtLeastOneAccessoryAttached; } }
	public float StandardGirtHeight { get { return m_fStandardGirtHeight; } }
	/// <summary>
	/// Moves the height by the attached girt thickness toward the attachment side. For example,
	/// with a standard height of 2 and a thickness of 0.1, Bottom gives 2.1 and Top gives 1.9.
	/// </summary>
	public float AdditionalGirtHeight
	{
		get
		{
			float l_fAttachmentSign = +1;
			
			switch(m_eGirtAttachment)
			{
				case EGirtAttachment.Bottom:
					l_fAttachmentSign = +1;
					break;
				case EGirtAttachment.Top:
					l_fAttachmentSign = -1;
					break;
			}
		
			return m_fStandardGirtHeight + l_fAttachmentSign * Parameters_Girts.Instance.AttachedGirtThickness;
		}
	}

	/// <summary>
	/// Returns false for a null accessory or for a side that differs from the side already in use.
	/// Attaching the same accessory again returns true without adding a duplicate.
	/// </summary>
	public bool Attach(Accessory a_rAccessory, EGirtAttachment a_eGirtAttachment)
	{
		if (a_rAccessory == null)
		{
			return false;
		}
		
		// Null entries are dropped first, so they don't keep the girt's side locked.
		RemoveNullAccessory();
		
		bool l_bAlreadyHasAttachment = (0 < m_oAttachedAccessories.Count);

		if (l_bAlreadyHasAttachment && m_eGirtAttachment != a_eGirtAttachment)
		{
			return false;
		}

		if (!m_oAttachedAccessories.Contains(a_rAccessory))
		{
			m_oAttachedAccessories.Add(a_rAccessory);
		}
		
		// Only the first accessory sets the side. Later ones must match it, as checked above.
		if (!l_bAlreadyHasAttachment)
		{
			m_eGirtAttachment = a_eGirtAttachment;		
			m_bHasAtLeastOneAccessoryAttached = true;
		}
		
		UpdateAnchor();
		
		return true;
	}
	
	public void Detach(Accessory a_rAccessory)
	{
		RemoveNullAccessory();

		m_oAttachedAccessories.Remove(a_rAccessory);
		
		bool l_bHasNoAttachment = (m_oAttachedAccessories.Count <= 0);
		
		// The stored side is left as it is, but the next Attach on an empty list replaces it.
		if (l_bHasNoAttachment)
		{
			m_bHasAtLeastOneAccessoryAttached = false;
		}

		UpdateAnchor();
	}
	#endregion

	
	#region Private
	private void RemoveNullAccessory()
	{
		m_oAttachedAccessories.RemoveAll(item => item == null);
	}
		
	/// <summary>
	/// An attached girt snaps to the range between its standard and additional heights. A free girt
	/// snaps to a zero-width point at its standard height.
	/// </summary>
	private void UpdateAnchor()
	{
		if (m_bHasAtLeastOneAccessoryAttached)
		{
			m_oAnchor.Set_UnorderedRangeBounds(StandardGirtHeight, AdditionalGirtHeight);
		}
		else
		{
			m_oAnchor.Set_Center(StandardGirtHeight, 0);
		}
	}
	#endregion
}
