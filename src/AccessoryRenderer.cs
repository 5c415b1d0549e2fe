using UnityEngine;

/// <summary>
/// The visual part of an accessory; it points at the accessory it shows.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/Building/Accessories/AccessoryRenderer")]
public class AccessoryRenderer : MonoBehaviour
{
	#region Serializable fields
	public Accessory accessory;
	#endregion

	#region Interface
	public Accessory Accessory { get { return accessory; } }
	#endregion
}
