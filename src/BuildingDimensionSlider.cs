/*
 * Keeps a Slider and the building's dimension of type dimensionType in step, within the min/max
 * range the selected size category gives that dimension. When the user moves the slider, the value
 * is rounded to 0.1 and written to BuildingShapeAndDimensions, and the up/down buttons get their
 * lock color at the range ends. A size category selection first places the slider at the current
 * dimension, then writes the slider's value back into the model. Each Update shows the slider only
 * when the category uses a range for this dimension, and refreshes its position from the model.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DimensionMode/LengthSlider")]
public class BuildingDimensionSlider : MonoBehaviour
{
    public EDimensionType dimensionType;
    public Slider slider;
    public ButtonLockRenderer buttonUp_LockRenderer, buttonDown_LockRenderer;

    /// <summary>
    /// When set, SetDimensionAccordinglyToSlider returns before writing to the model or touching
    /// the lock colors. The slider itself still moves and is still refreshed.
    /// </summary>
    private bool m_bLockLengthModification;

    #region properties
    //=========================================================================================
    public bool LockLengthModification
    {
        get { return m_bLockLengthModification; }
        set { m_bLockLengthModification = value; }
    }

    #endregion

    #region methods
    //=========================================================================================
    /// <summary>
    /// Method to call in order to indicate an extern change of the dimension. 
    /// It allows the slider to get the dimension change to update its own value, 
    /// without needing to ask it at each Update, for efficiency and fluidity
    /// </summary>
    public void NotifyExternalLengthChange()
    {
        // Passes false as the echo flag, unlike Update and category selection, which pass true.
        SetSliderValue(false);
    }

    #region component_methods
    //=========================================================================================
    void Awake()
    {
        slider.onSliderChange += OnSliderChange;
        SizeCategory.Instance.onSizeCategorySelection += OnSizeCategorieSelection;
    }

    //=========================================================================================
    void OnDestroy()
    {
        slider.onSliderChange -= OnSliderChange;
        SizeCategory.Instance.onSizeCategorySelection -= OnSizeCategorieSelection;
    }

    //=========================================================================================
    void Update()
    {
        // Checked every frame, so the slider appears or hides as soon as the selected category
        // starts or stops using a range for this dimension.
        if (DimensionNeedASlider())
        {
            slider.gameObject.SetActive(true);
            SetSliderValue(true);
        }
        else
        {
            slider.gameObject.SetActive(false);
        }

    }

    #endregion

    #region callbacks
    //=========================================================================================
    void OnSizeCategorieSelection()
    {
        if (DimensionNeedASlider())
        {
            // The slider is first placed at the current dimension within the new min/max. Only
            // then is the value read back from it, rounded, and written to the model.
            SetSliderValue();
            SetDimensionAccordinglyToSlider();
        }
    }

    //=========================================================================================
    void OnSliderChange()
    {
        if (DimensionNeedASlider())
        {
            SetDimensionAccordinglyToSlider();
        }
    }

    #endregion

    /// <summary>
    /// Reads the category's min/max and the model's current value and hands them to the slider,
    /// passing the echo flag through unchanged.
    /// </summary>
    private void SetSliderValue(bool a_bEchoChangeOnDimension = true)
    {
        float lOutMin, lOutMax;
        GetDimensionMinMax(out lOutMin, out lOutMax);
        float lCurrentDimensionValue = GetCurrentDimensionValue();

        slider.SetSliderValue(lCurrentDimensionValue, lOutMin, lOutMax, a_bEchoChangeOnDimension);
    }

    private void SetDimensionAccordinglyToSlider()
    {
        // Set while bays mode runs, by DeactivateDimensionCategoryControlsOnBaysMode.
        if (m_bLockLengthModification)
            return;

        float lLowerDimensionValue;
        float lUpperDimensionValue;
        GetDimensionMinMax(out lLowerDimensionValue, out lUpperDimensionValue);
        float lDimensionValue = slider.GetSliderValue(lLowerDimensionValue, lUpperDimensionValue);

        // round the dimension value to a discrete value
        float lArrondisDimension = 0.1f;
        // Rounds to the nearest 0.1. For example, 12.34 / 0.1 = 123.4, which rounds to 123, and
        // 123 × 0.1 is about 12.3; float arithmetic can leave a tiny error.
        lDimensionValue = Mathf.Round(lDimensionValue / lArrondisDimension) * lArrondisDimension;

        SetDimensionValue(lDimensionValue);

        // Compared after rounding, so a value rounded up to or past the max still locks the up
        // button's color.
        if (lDimensionValue >= lUpperDimensionValue)
            buttonUp_LockRenderer.LockColor(true);
        else
            buttonUp_LockRenderer.LockColor(false);

        if (lDimensionValue <= lLowerDimensionValue)
            buttonDown_LockRenderer.LockColor(true);
        else
            buttonDown_LockRenderer.LockColor(false);
    }

    /// <summary>
    /// True when the selected size category gives this dimension a min/max range.
    /// </summary>
    private bool DimensionNeedASlider()
    {
        SizeCategoryParameters lSizeCategory = SizeCategory.Instance.SelectedSizeCategoryParameters;
        return lSizeCategory.IsDimensionUsingMinMax(dimensionType);
    }

    private void GetDimensionMinMax(out float a_fMin, out float a_fMax)
    {
        SizeCategoryParameters lSizeCategory = SizeCategory.Instance.SelectedSizeCategoryParameters;
        lSizeCategory.GetDimensionMinMax(dimensionType, out a_fMin, out a_fMax);
    }

    private void SetDimensionValue(float a_fDimensionValue)
    {
        BuildingShapeAndDimensions lBuildingShapeAndDimensions = BuildingShapeAndDimensions.Instance;
        lBuildingShapeAndDimensions.SetDimension(a_fDimensionValue, dimensionType);
    }

    private float GetCurrentDimensionValue()
    {
        BuildingShapeAndDimensions lBuildingShapeAndDimensions = BuildingShapeAndDimensions.Instance;
        return lBuildingShapeAndDimensions.GetDimension(dimensionType);
    }
    #endregion
}
