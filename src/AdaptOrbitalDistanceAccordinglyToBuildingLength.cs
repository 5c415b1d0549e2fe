/*
 * Keeps an orbital camera's zoom range outside the building. Every LateUpdate it measures half of
 * the base's ground diagonal and sets the camera's minimum and maximum distance from its target to
 * that length plus fixed offsets. In the editor it draws the minimum distance as a wire sphere.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/OrbitalMode/AdaptOrbitalDistanceAccordinglyToBuildingLength")]
public class AdaptOrbitalDistanceAccordinglyToBuildingLength 
	: MonoBehaviour 
{
	public ConstrainedOrbitalCamera orbitalConstraint;
	public float minimumOffsetFromSurface = 2f;
	public float maximumOffsetFromSurface = 100f;

	public void UpdateConstraint()
	{
		var buildingSize 	= BuildingShapeAndDimensions.Instance.BaseSize;
		var halfBuildingSize = buildingSize * .5f;
		// Zeroing y keeps height out of the measure. For example, a size of (6, 10, 8) halves to
		// (3, 0, 4) with length 5, which gives a minimum of 7 and a maximum of 105 with the
		// default offsets.
		halfBuildingSize.y = 0f;
		
		var baseDiagonalLength = halfBuildingSize.magnitude;
		
		orbitalConstraint.DistanceFromTargetMin = baseDiagonalLength + minimumOffsetFromSurface;
		orbitalConstraint.DistanceFromTargetMax = baseDiagonalLength + maximumOffsetFromSurface;
	}

	private void LateUpdate () 
	{
		UpdateConstraint();
	}

	public void OnDrawGizmos()
	{
		if(orbitalConstraint != null)
		{
			Gizmos.DrawWireSphere(orbitalConstraint.targetObjectTransform.position, orbitalConstraint.DistanceFromTargetMin);
		}
	}
}
