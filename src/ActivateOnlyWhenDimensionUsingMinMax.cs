/*
 * Every frame, shows gameObjectToActivate only while the selected size category gives
 * dimensionType a min/max range, and hides it otherwise, so it follows category changes without
 * any event subscription.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DimensionMode/ActivateOnlyWhenDimensionUsingMinMax")]
public class ActivateOnlyWhenDimensionUsingMinMax : MonoBehaviour
{
    public EDimensionType dimensionType;
    public GameObject gameObjectToActivate;

    //=========================================================================================
    void Update()
    {
        SizeCategoryParameters lSizeCategory = SizeCategory.Instance.SelectedSizeCategoryParameters;
        gameObjectToActivate.SetActive(lSizeCategory.IsDimensionUsingMinMax(dimensionType));
    }
}
