using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// How an accessory is being dragged over a surface.
/// </summary>
public class SurfaceDraggingInfos
{
	public bool forbidSpaceUnderGutter;
}

/// <summary>
/// The accessories placed on one surface. It sits at the surface origin, so an accessory's local
/// position is its centre in the origin frame, from (0, 0) to the polygon's local width and height.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/Building/Surface/SurfaceAccessories")]
public class SurfaceAccessories : MonoBehaviour
{
	#region PublicInterface
	public BuildingSurface Surface { get { return m_rSurface; } }

	public List<Accessory> AccessoriesList { get { return m_oAccessories; } }

	public void Initialize(BuildingSurface a_rSurface)
	{
		m_rSurface = a_rSurface;
		name = a_rSurface.name + "_Accessories";
	}

	/// <summary>
	/// Places an accessory on this surface, keeping its local position.
	/// </summary>
	public void AddAccessory(Accessory a_rAccessory)
	{
		Vector3 l_f3LocalPosition = a_rAccessory.transform.localPosition;
		a_rAccessory.transform.parent = transform;
		a_rAccessory.transform.localPosition = l_f3LocalPosition;
		a_rAccessory.transform.localRotation = Quaternion.identity;
		if (!m_oAccessories.Contains(a_rAccessory))
		{
			m_oAccessories.Add(a_rAccessory);
		}
		KeepInsideSurface(a_rAccessory);
	}

	/// <summary>
	/// Called after the surface geometry changed: drops destroyed accessories and moves the others
	/// back inside the surface.
	/// </summary>
	public void UpdateSurfaceAccessories()
	{
		m_oAccessories.RemoveAll(item => item == null);
		foreach (Accessory l_rAccessory in m_oAccessories)
		{
			KeepInsideSurface(l_rAccessory);
		}
	}

	public void RemoveAllAccessories()
	{
		Deselect();
		foreach (Accessory l_rAccessory in m_oAccessories)
		{
			if (l_rAccessory != null)
			{
				Destroy(l_rAccessory.gameObject);
			}
		}
		m_oAccessories.Clear();
	}

	public void StartSurfaceEditing()
	{
		UpdateSurfaceAccessories();
	}

	public void StopSurfaceEditing()
	{
		Deselect();
	}
	#endregion

	#region PrivateImplementation
	void KeepInsideSurface(Accessory a_rAccessory)
	{
		float l_fSurfaceWidth = m_rSurface.Polygon.ComputeLocalWidth();
		float l_fSurfaceHeight = m_rSurface.Polygon.ComputeLocalHeight();
		float l_fHalfWidth = a_rAccessory.size.Width * 0.5f;
		float l_fHalfHeight = a_rAccessory.size.Height * 0.5f;

		Vector3 l_f3Position = a_rAccessory.transform.localPosition;
		l_f3Position.x = Mathf.Clamp(l_f3Position.x, l_fHalfWidth, Mathf.Max(l_fHalfWidth, l_fSurfaceWidth - l_fHalfWidth));
		l_f3Position.y = Mathf.Clamp(l_f3Position.y, l_fHalfHeight, Mathf.Max(l_fHalfHeight, l_fSurfaceHeight - l_fHalfHeight));
		a_rAccessory.transform.localPosition = l_f3Position;
	}

	// Leaving the surface, or removing its accessories, ends the selection of one of them.
	void Deselect()
	{
		AccessorySelectionManager l_rSelectionManager = AccessorySelectionManager.Instance;
		if (l_rSelectionManager != null && m_oAccessories.Contains(l_rSelectionManager.accessorySelection.SelectedAccessory))
		{
			l_rSelectionManager.accessorySelection.Select(null);
		}
	}
	#endregion

	#region Fields
	BuildingSurface m_rSurface;
	List<Accessory> m_oAccessories = new List<Accessory>();
	#endregion
}
