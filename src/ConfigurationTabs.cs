/*
 * Shows this GameObject only while the Configuration mode category is active, reacting to
 * ModeManager's static mode category launch event.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/ConfigurationMode/ConfigurationTabs")]
public class ConfigurationTabs : MonoBehaviour
{
    //========================================================================================
    void Awake()
    {
        ModeManager.onLaunchModeCategory += OnLaunchModeCategory;
        // Starts hidden whatever the current mode is. It appears only after a launch event for
        // Configuration.
        Active(false);
    }

    //========================================================================================
    void OnDestroy()
    {
        ModeManager.onLaunchModeCategory -= OnLaunchModeCategory;
    }

    //========================================================================================
    void OnLaunchModeCategory(EModeCategory a_eModeCategory, EModeCategory a_ePreviousModeCategory)
    {
        // Any other category hides it, whatever the previous category was.
        if (a_eModeCategory == EModeCategory.Configuration)
            Active(true);
        else
            Active(false);
    }

    //========================================================================================
    void Active(bool a_bActive)
    {
        gameObject.SetActive(a_bActive);
    }
}
