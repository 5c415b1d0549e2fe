/*
 * Clicking the gkButton on the same GameObject adds increment to the building's dimensionType and
 * clamps the result to the selected size category's min/max. A negative increment makes it a
 * decrement button.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DimensionMode/IncrementBuildingDimensionButton")]
public class IncrementBuildingDimensionButton : MonoBehaviour
{
    #region fields
    public EDimensionType dimensionType;

    private gkButton m_rButton;
    public float increment = 1f;
    #endregion



    #region methods
    #region component_methods
    void Awake()
    {
        // Requires a gkButton on this GameObject. It is looked up once, here.
        m_rButton = GetComponent<gkButton>();
        m_rButton.onClick += OnClick;
    }

    void OnDestroy()
    {
        m_rButton.onClick -= OnClick;
    }
    #endregion



    #region callbacks
    void OnClick()
    {
        Increment();
    }
    #endregion

    void Increment()
    {
        // Clicks do nothing when the selected category has no min/max range for this dimension.
        if (!ButtonNeeded())
            return;

        BuildingShapeAndDimensions lBuildingShapeAndDimensions = BuildingShapeAndDimensions.Instance;
        SizeCategoryParameters lSizeCategory = SizeCategory.Instance.SelectedSizeCategoryParameters;

        float lMin, lMax;
        lSizeCategory.GetDimensionMinMax(dimensionType, out lMin, out lMax);

        float lDimension = lBuildingShapeAndDimensions.GetDimension(dimensionType);
        lDimension += increment;

        // With min 5, max 30, increment 1 and a current value of 29.5, the sum 30.5 is clamped to
        // 30.
        lDimension = Mathf.Clamp(lDimension, lMin, lMax);
        lBuildingShapeAndDimensions.SetDimension(lDimension, dimensionType);
    }

    /// <summary>
    /// Indique si les buttons ont une utilité dans la configuration actuelle
    /// </summary>
    bool ButtonNeeded()
    {
        SizeCategoryParameters lSizeCategory = SizeCategory.Instance.SelectedSizeCategoryParameters;
        return lSizeCategory.IsDimensionUsingMinMax(dimensionType);
    }
    #endregion
}
