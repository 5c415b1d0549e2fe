using System;
using System.Collections.Generic;

/// <summary>
/// A named group of accessory definitions, shown as one AccessoryIconsGroup.
/// </summary>
[Serializable]
public class AccessoryGroup
{
	public string groupName;
	public List<AccessoryDefinition> accessoriesDefinitions = new List<AccessoryDefinition>();
}
