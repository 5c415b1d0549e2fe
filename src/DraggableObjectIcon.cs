using UnityEngine;

/// <summary>
/// The part of an accessory icon that is dragged onto a surface; it carries the definition to place.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/SurfaceInspector/Construct/DraggableObjectIcon")]
public class DraggableObjectIcon : MonoBehaviour
{
	public AccessoryDefinition accessoryDefinition;
}
