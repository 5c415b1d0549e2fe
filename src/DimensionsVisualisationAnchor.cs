/*
 * Places this transform, in its parent's local space, at a point chosen by anchorType. Front is at
 * ground level, half the building's Length toward -Z. Top is roof height at the origin. TopFront
 * is roof height at the front. The position is refreshed on every shape or dimension change,
 * including in edit mode.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DimensionMode/DimensionsVisualisationAnchor")]
[ExecuteInEditMode()]
public class DimensionsVisualisationAnchor : BuildingShapeAndDimensionsAttribute
{
    #region fields
    public enum EAnchorType
    {
        Front,
        Top,
        TopFront
    }

    public EAnchorType anchorType;
    #endregion



    #region methods
    protected override void OnShapeOrDimensionChange()
    {
        UpdatePosition();
    }

    void UpdatePosition()
    {
        transform.localPosition = GetAnchorPosition();
    }

    Vector3 GetAnchorPosition()
    {
        BuildingShapeAndDimensions imBuildingShape = BuildingShapeAndDimensions.Instance;
        switch (anchorType)
        {
            case EAnchorType.Top:
                return new Vector3(0.0f, imBuildingShape.RoofHeightFromBuildingBottom, 0.0f);

            case EAnchorType.TopFront:
                return new Vector3(0.0f, imBuildingShape.RoofHeightFromBuildingBottom, -imBuildingShape.Length * 0.5f);

            // Front is also the fallback for any other value.
            case EAnchorType.Front:
            default:
                return new Vector3(0.0f, 0.0f, -imBuildingShape.Length * 0.5f);
        }
    }
    #endregion
}
