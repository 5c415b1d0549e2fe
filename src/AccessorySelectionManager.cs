using System;
using UnityEngine;

/// <summary>
/// The selected accessory; onSelect tells whether one is selected after each change.
/// </summary>
public class AccessorySelection
{
	public Action<bool> onSelect;

	public Accessory SelectedAccessory { get { return m_rSelectedAccessory; } }

	public void Select(Accessory a_rAccessory)
	{
		if (m_rSelectedAccessory == a_rAccessory)
		{
			return;
		}
		m_rSelectedAccessory = a_rAccessory;
		if (onSelect != null)
		{
			onSelect(m_rSelectedAccessory != null);
		}
	}

	private Accessory m_rSelectedAccessory;
}

[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/AccessorySelectionManager")]
public class AccessorySelectionManager : MonoBehaviour
{
	#region Singleton
	static AccessorySelectionManager ms_oInstance;
	public static AccessorySelectionManager Instance { get { return ms_oInstance; } }
	#endregion

	#region Interface
	public AccessorySelection accessorySelection = new AccessorySelection();

	/// <summary>
	/// A destroyed accessory compares equal to null, so it no longer counts as selected.
	/// </summary>
	public bool IsThereAnAccessorySelected { get { return accessorySelection.SelectedAccessory != null; } }
	#endregion

	#region MonoBehaviour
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
	#endregion
}
