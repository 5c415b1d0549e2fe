/*
 * Shows this GameObject while the Dimensions mode category is active, using ModeManager's static
 * launch event. Its initial state is set in Awake from the current category.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DimensionMode/DimensionTabs")]
public class DimensionTabs : MonoBehaviour
{
    //========================================================================================
    void Awake()
    {
        ModeManager.onLaunchModeCategory += OnLaunchModeCategory;
        Active(ModeManager.Instance.ModeCategory == EModeCategory.Dimensions);
    }

    //========================================================================================
    void OnDestroy()
    {
        ModeManager.onLaunchModeCategory -= OnLaunchModeCategory;
    }

    //========================================================================================
    void OnLaunchModeCategory(EModeCategory a_eModeCategory, EModeCategory a_ePreviousModeCategory)
    {
        // Hides only when leaving Dimensions. A launch between two other categories leaves the
        // active state as it is.
        if (a_eModeCategory == EModeCategory.Dimensions)
            Active(true);
        else if (a_ePreviousModeCategory == EModeCategory.Dimensions)
            Active(false);
    }

    //========================================================================================
    void Active(bool a_bActive)
    {
        gameObject.SetActive(a_bActive);
    }
}
