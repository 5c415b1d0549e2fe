/*
 * Keeps the building's rain water system on whenever it has a parapet. Awake subscribes to parapet
 * changes and applies the rule once at once; OnDestroy unsubscribes if the building still exists.
 * Turning the parapet off leaves the rain water setting as it is.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DimensionMode/ForceRainWaterSystemWhenParapetEnabled")]
public class ForceRainWaterSystemWhenParapetEnabled : MonoBehaviour
{
    void Awake()
    {
        BuildingShapeAndDimensions.Instance.onParapetChange += OnParapetChange;
        OnParapetChange();
    }

    void OnDestroy()
    {
        if( BuildingShapeAndDimensions.Instance != null )
        {
            BuildingShapeAndDimensions.Instance.onParapetChange -= OnParapetChange;
        }
    }
    
    void OnParapetChange()
    {
        if( BuildingShapeAndDimensions.Instance.Parapet )
        {
            BuildingShapeAndDimensions.Instance.RainWaterSystem = true;
        }
    }
}
