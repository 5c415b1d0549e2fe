using System;
using System.Collections.Generic;

/// <summary>
/// One kind of accessory offered in the surface inspector, and the surface types it may be placed
/// on.
/// </summary>
[Serializable]
public class AccessoryDefinition
{
	#region Serializable fields
	public string accessoryName;
	public List<ESurfaceType> surfaceTypes = new List<ESurfaceType>();
	#endregion

	#region Interface
	public string AccessoryName { get { return accessoryName; } }

	public bool CanBeUsed(BuildingSurface a_rSurface)
	{
		return a_rSurface != null && surfaceTypes.Contains(a_rSurface.surfaceType);
	}
	#endregion
}
