/*
 * Keeps this transform at the middle of the building's front, half its Length along local -Z, on
 * every shape or dimension change, including in edit mode.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DimensionMode/DimensionsViewPointAnchor")]
[ExecuteInEditMode()]
public class DimensionsViewPointAnchor : BuildingShapeAndDimensionsAttribute
{
	#region methods


	protected override void OnShapeOrDimensionChange()
	{
		UpdatePosition();
	}

	void UpdatePosition()
	{
		BuildingShapeAndDimensions imBuildingShape = BuildingShapeAndDimensions.Instance;

		// A Length of 20 gives local (0, 0, -10), which is then turned into world space through
		// the building's transform.
		Vector3 anchorPoint_localPosition = new Vector3(0.0f, 0.0f, -imBuildingShape.Length * 0.5f );
		transform.position = imBuildingShape.transform.TransformPoint(anchorPoint_localPosition);
	}

	#endregion
}
