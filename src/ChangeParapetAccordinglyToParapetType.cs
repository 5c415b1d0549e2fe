/*
 * Applies the parapet setting of each newly selected size category to the building: WithParapet
 * turns the parapet on and WithoutParapet turns it off.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DimensionMode/ChangeParapetAccordinglyToParapetType")]
public class ChangeParapetAccordinglyToParapetType : MonoBehaviour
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
        // OptionalParapet, or any other value, matches no case. The current Parapet is left as it
        // is, for example as set by ParapetButton.
        switch (SizeCategory.Instance.SelectedSizeCategoryParameters.parapetType)
        {
            case EParapetType.WithParapet:
                BuildingShapeAndDimensions.Instance.Parapet = true;
                break;
            case EParapetType.WithoutParapet:
                BuildingShapeAndDimensions.Instance.Parapet = false;
                break;
        }
    }
}
