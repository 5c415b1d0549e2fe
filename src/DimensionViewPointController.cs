/*
 * Moves the camera to the dimension view point when the Dimensions mode category is launched, and
 * again when a size category is selected while in that mode. The DimensionViewPoint property picks
 * the XXXL view point for the XXXL category and the regular one otherwise. Entering from
 * Configuration animates over interpolationDuration; entering from any other category jumps at
 * once.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DimensionMode/DimensionViewPointController")]
public class DimensionViewPointController : MonoBehaviour
{
    public CameraViewPoint dimensionViewPoint;
    public CameraViewPoint dimensionViewPointXXXL;
    public float interpolationDuration = 0.5f;
    public float changeCategoryInterpolationDuration = 0.5f;

    private SizeCategory m_eLastSizeCategory;

    public CameraViewPoint DimensionViewPoint
    {
        get
        {
            if (SizeCategory.Instance.SelectedSizeCategory == ESizeCategory.XXXL)
                return dimensionViewPointXXXL;
            else
                return dimensionViewPoint;
        }
    }

    //=========================================================================================
    void Awake()
    {
        ModeManager.onLaunchModeCategory += OnLaunchModeCategory;
        SizeCategory.Instance.onSizeCategorySelection += OnSizeCategorySelection;
    }

    //=========================================================================================
    void OnDestroy()
    {
        ModeManager.onLaunchModeCategory -= OnLaunchModeCategory;
        SizeCategory.Instance.onSizeCategorySelection -= OnSizeCategorySelection;
    }


    //=========================================================================================
    void OnLaunchModeCategory(EModeCategory a_eCategory, EModeCategory a_ePreviousCategory)
    {
        if (a_eCategory == EModeCategory.Dimensions)
        {
            float lInterpolationDuration;
            // Going from Configuration to Dimensions uses the 0.5 s default. Any other previous
            // category gives 0, an instant cut.
            if (a_ePreviousCategory == EModeCategory.Configuration)
            {                
                lInterpolationDuration = interpolationDuration;
            }
            else
            {
                lInterpolationDuration = 0.0f;
            }
            CameraManager.Instance.GoToViewPoint(DimensionViewPoint, lInterpolationDuration);
        }
    }

    //=========================================================================================
    void OnSizeCategorySelection()
    {
        if (ModeManager.Instance.ModeCategory == EModeCategory.Dimensions)
        {
            // Outside Dimensions mode, a category change never moves the camera. The view point is
            // picked again here, so switching into or out of XXXL changes the target.
            CameraManager.Instance.GoToViewPoint(DimensionViewPoint, changeCategoryInterpolationDuration, true);
        }
    }
}
