/*
 * Copies the roof type of each newly selected size category onto the building model through
 * BuildingShapeAndDimensions.RoofType.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DimensionMode/ChangeRoofTypeAccordinglyToSizeCategory")]
public class ChangeRoofTypeAccordinglyToSizeCategory : MonoBehaviour
{
    //=========================================================================================
    void Awake()
    {
        // Subscribed in Awake, so only selections made afterwards are applied. No initial copy is
        // made.
        SizeCategory.Instance.onSizeCategorySelection += OnSizeCategorySelection;
    }

    //=========================================================================================
    void OnDestroy()
    {
        SizeCategory.Instance.onSizeCategorySelection -= OnSizeCategorySelection;
    }

    //=========================================================================================
    void OnSizeCategorySelection()
    {
        BuildingShapeAndDimensions.Instance.RoofType = SizeCategory.Instance.SelectedSizeCategoryParameters.roofType;
    }
}
