/*
 * On each size category selection, sets the building's Width to the category's fixed width, unless
 * that category lets width vary between a min and a max.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DimensionMode/ChangeWidthAccordinglyToSizeCategory")]
public class ChangeWidthAccordinglyToSizeCategory : MonoBehaviour
{
    //=========================================================================================
    void Awake()
    {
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
        // Ranged widths are left to the slider and increment controls, which clamp them to the
        // category's range.
        if (SizeCategory.Instance.SelectedSizeCategoryParameters.widthUseMinMax)
            return;

        BuildingShapeAndDimensions.Instance.Width = SizeCategory.Instance.SelectedSizeCategoryParameters.width;
    }
}
