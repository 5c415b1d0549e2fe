/*
 * Changes a light's range as the light moves, keeping the ratio of range to distance that it had
 * in Awake. Distance is measured in the building's space along the light's forward ray to the
 * building's local bounding box. When the ray misses the box, the light's world distance from the
 * world origin is used.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/PointLightOrbitalConstraint")]
public class PointLightOrbitalConstraint : MonoBehaviour 
{
    public Light lightComponent;

    float m_fInitialRatioRangeDistance;
    Vector3 m_f3InitialLocalPosition;
    
    void Awake()
    {
        float dist = ComputeDistanceFromBuilding();

        // At zero distance the ratio is just the starting range, so later ranges become distance
        // times that range. Example: range 10 at distance 5 gives a ratio of 2, and at distance 8
        // the range becomes 16.
        if( dist == 0.0f )
        {
            m_fInitialRatioRangeDistance = lightComponent.range;
        }
        else
        {
            m_fInitialRatioRangeDistance = lightComponent.range / dist;
        }
    }
    
    void LateUpdate () 
    {
        lightComponent.range = ComputeDistanceFromBuilding() * m_fInitialRatioRangeDistance;
    }
    
    float ComputeDistanceFromBuilding()
    {
        float s_fDistance;
        
        BuildingShapeAndDimensions s_oBuilding = BuildingShapeAndDimensions.Instance;
        
        Transform toBuildingSpaceT = s_oBuilding.transform;
        Bounds s_oBuildingBoundingBox = s_oBuilding.LocalBoundingBox;
        
        // Both the position and the direction are moved into the building's space, so the ray can
        // be tested against the box as stored, without turning the box.
        Vector3 s_oLightPositionInBuildingSpace = toBuildingSpaceT.InverseTransformPoint( transform.position );
        Vector3 s_oLightDirectionInBuildingSpace = toBuildingSpaceT.InverseTransformDirection( transform.forward );
        Ray s_oLightRayInBuildingSpace = new Ray( s_oLightPositionInBuildingSpace, s_oLightDirectionInBuildingSpace);
        
        float s_fBuildingIntersectDistance;
        
        if( s_oBuildingBoundingBox.IntersectRay( s_oLightRayInBuildingSpace, out s_fBuildingIntersectDistance ) )
        {
            s_fDistance = s_fBuildingIntersectDistance;
        }
        else
        {
            // Fallback when the ray misses: the distance from the world origin, not from the
            // building.
            s_fDistance = transform.position.magnitude;
        }
        
        return s_fDistance;
    }
    
    #region DeveloppementIndication
    /// <summary>
    /// Draws the box that the distance test uses, whenever a building instance exists.
    /// </summary>
    void OnDrawGizmos()
    {
        BuildingShapeAndDimensions s_oBuilding = BuildingShapeAndDimensions.Instance;
         
        if( s_oBuilding != null )
        {
            Bounds bb = s_oBuilding.LocalBoundingBox;
            
            Gizmos.DrawWireCube( bb.center, bb.size );
        }
    }
    #endregion
}
