/*
 * Scales this object uniformly toward scaleWhenXXXL while the XXXL size category is selected,
 * following the view adaptator's InterpolationPercent. For other categories it keeps the scale
 * read in Awake. The category selection event and the percent change event both call the same
 * recompute, so the order in which they arrive does not matter.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DimensionMode/AdaptScaleForXXXL")]
public class AdaptScaleForXXXL : MonoBehaviour
{
    public DimensionViewPoint_AdaptViewToDimension viewAdaptator;
    public float scaleWhenXXXL = 3f;

    /// <summary>
    /// Local scale captured in Awake, before either event can change it.
    /// </summary>
    private Vector3 initialScale;

    //=========================================================================================
    void Awake()
    {
        SizeCategory.Instance.onSizeCategorySelection += OnSizeCategorySelection;
        initialScale = transform.localScale;
        viewAdaptator.onInterpolationPercentChange += OnInterpolationPercentChange;
    }

    //=========================================================================================
    void OnDestroy()
    {
        SizeCategory.Instance.onSizeCategorySelection -= OnSizeCategorySelection;
        viewAdaptator.onInterpolationPercentChange -= OnInterpolationPercentChange;
    }

    //=========================================================================================
    private void OnInterpolationPercentChange()
    {
        UpdateScale();
    }


    //=========================================================================================
    private void OnSizeCategorySelection()
    {
        UpdateScale();
    }

    //=========================================================================================
    private void UpdateScale()
    {
        Vector3 lFinalScale;
        if (SizeCategory.Instance.SelectedSizeCategory == ESizeCategory.XXXL)
        {
            // An initial scale of (1, 1, 1), the default scaleWhenXXXL of 3 and a percent of 0.25
            // give (1.5, 1.5, 1.5). At percent 0 the initial scale is kept, even in XXXL.
            lFinalScale = Vector3.Lerp(initialScale, scaleWhenXXXL * Vector3.one, viewAdaptator.InterpolationPercent);
        }
        else
        {
            lFinalScale = initialScale;
        }

        transform.localScale = lFinalScale;
    }
}
