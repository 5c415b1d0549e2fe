/*
 * Moves this object's local position toward a fixed point on the local X axis while the XXXL size
 * category is selected, by the same fraction the view adaptator uses for its camera interpolation.
 * The offset is recomputed both on category selection and whenever InterpolationPercent changes.
 * For any other category, the position goes back to the one read in Awake.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DimensionMode/AdaptOffsetForXXXL")]
public class AdaptOffsetForXXXL : MonoBehaviour
{
    public DimensionViewPoint_AdaptViewToDimension viewAdaptator;
    public float offsetWhenXXXL = 2.51f;

    /// <summary>
    /// Local position captured in Awake. It is the start of the lerp and the value restored outside
    /// XXXL.
    /// </summary>
    private Vector3 initialOffset;

    //=========================================================================================
    void Awake()
    {
        SizeCategory.Instance.onSizeCategorySelection += OnSizeCategorySelection;
        initialOffset = transform.localPosition;
        viewAdaptator.onInterpolationPercentChange += OnInterpolationPercentChange;
    }

    //=========================================================================================
    void OnDestroy()
    {
        SizeCategory.Instance.onSizeCategorySelection -= OnSizeCategorySelection;
        viewAdaptator.onInterpolationPercentChange -= OnInterpolationPercentChange;
    }

    //=========================================================================================
    private void OnSizeCategorySelection()
    {
        UpdateOffset();
    }

    //=========================================================================================
    private void OnInterpolationPercentChange()
    {
        UpdateOffset();
    }

    //=========================================================================================
    private void UpdateOffset()
    {
        Vector3 lFinalOffset;
        if (SizeCategory.Instance.SelectedSizeCategory == ESizeCategory.XXXL)
        {
            // The target is (offsetWhenXXXL, 0, 0). With the default 2.51, a percent of 0.5 and an
            // initial offset of (0, 0, 0), the result is (1.255, 0, 0).
            lFinalOffset = Vector3.Lerp(initialOffset, offsetWhenXXXL * Vector3.right, viewAdaptator.InterpolationPercent);
        }
        else
        {
            lFinalOffset = initialOffset;
        }

        transform.localPosition = lFinalOffset;
    }
}
