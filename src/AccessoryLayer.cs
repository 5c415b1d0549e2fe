using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the save state of every accessory placed on the building's surfaces.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/Building/Accessories/AccessoryLayer")]
public class AccessoryLayer : MonoBehaviour
{
	#region Singleton
	static AccessoryLayer ms_oInstance;
	public static AccessoryLayer Instance { get { return ms_oInstance; } }
	#endregion

	#region Interface
	public List<AccessorySave> AccessorySaves
	{
		get { return m_oAccessorySaves; }
		set { m_oAccessorySaves = value; }
	}

	/// <summary>
	/// Builds a new list rather than refilling the old one: after a load the old list is the
	/// project data's own, which Storage_Accessories clears before copying this one into it.
	/// </summary>
	public void UpdateSaveState()
	{
		List<AccessorySave> l_oAccessorySaves = new List<AccessorySave>();
		foreach (BuildingSurface l_rSurface in BuildingSurfaces.Instance.Surfaces)
		{
			foreach (Accessory l_rAccessory in l_rSurface.Accessories.AccessoriesList)
			{
				if (l_rAccessory != null)
				{
					l_oAccessorySaves.Add(CreateSave(l_rSurface, l_rAccessory));
				}
			}
		}
		m_oAccessorySaves = l_oAccessorySaves;
	}
	#endregion

	#region Private
	static AccessorySave CreateSave(BuildingSurface a_rSurface, Accessory a_rAccessory)
	{
		AccessorySave l_oSave = new AccessorySave();
		l_oSave.accessoryName = a_rAccessory.accessoryName;
		l_oSave.surface = a_rSurface.surface;
		l_oSave.x = a_rAccessory.transform.localPosition.x;
		l_oSave.y = a_rAccessory.transform.localPosition.y;
		l_oSave.width = a_rAccessory.size.Width;
		l_oSave.height = a_rAccessory.size.Height;
		if (a_rAccessory.colors != null)
		{
			l_oSave.colorValueIndices = a_rAccessory.colors.ColorValueIndices;
		}
		return l_oSave;
	}

	void Awake()
	{
		if (ms_oInstance == null)
		{
			ms_oInstance = this;
		}
		else
		{
			Debug.LogWarning("A singleton can only be instantiated once!");
			Destroy(gameObject);
			return;
		}
	}

	List<AccessorySave> m_oAccessorySaves = new List<AccessorySave>();
	#endregion
}
