using System;
using UnityEngine;

/// <summary>
/// The size of an accessory on its surface, in surface units.
/// </summary>
[Serializable]
public class AccessorySize
{
	public float Width = 1.0f;
	public float Height = 1.0f;
}

/// <summary>
/// An accessory placed on a building surface. Its local position is its centre in the frame of its
/// surface's origin.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/Building/Accessories/Accessory")]
public class Accessory : MonoBehaviour
{
	#region Serializable fields
	public string accessoryName;
	public AccessorySize size = new AccessorySize();
	public SelectableColors colors;
	#endregion
}
