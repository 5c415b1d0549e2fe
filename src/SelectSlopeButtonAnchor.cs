/*
 * Keeps the slope button's anchor on top of the building at its front edge, recomputed on every
 * shape or dimension change and also in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("PrivozaSmallBuildings/DimensionMode/SelectSlopeButtonAnchor")]
public class SelectSlopeButtonAnchor : BuildingShapeAndDimensionsAttribute 
{
	protected override void OnShapeOrDimensionChange ()
	{
		UpdatePosition();
	}
	
	private void UpdatePosition()
	{
		var building 	= BuildingShapeAndDimensions.Instance;
		// For example, a height of 10 and a length of 20 give (0, 10, -10).
		var position 	= new Vector3(0f, building.Height, -building.Length*.5f);
		transform.localPosition = position;
	}
}
