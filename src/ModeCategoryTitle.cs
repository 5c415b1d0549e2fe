/*
 * Displays the current category's enum name as text. It is set once in Start from ModeManager's
 * current category and again on every launch.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Modes/ModeCategoryTitle")]
public class ModeCategoryTitle : MonoBehaviour
{
    public gkTextMeshColor text;

    void Awake()
    {
        ModeManager.onLaunchModeCategory += OnLaunchModeCategory;
    }

    // Use this for initialization
    void Start()
    {
        // Start covers a category launched before this component subscribed, and it needs
        // ModeManager.Instance to exist by then.
        UpdateModeCategoryTitle();
    }

    void OnDestroy()
    {
        ModeManager.onLaunchModeCategory -= OnLaunchModeCategory;
    }

    void OnLaunchModeCategory(EModeCategory a_eModeCategory, EModeCategory a_ePreviousModeCategory)
    {
        SetModeCategoryTitle(a_eModeCategory);
    }

    void UpdateModeCategoryTitle()
    {
        SetModeCategoryTitle(ModeManager.Instance.ModeCategory);
    }

    void SetModeCategoryTitle(EModeCategory a_eModeCategory)
    {
        // Undefined is shown as Project.
        if (a_eModeCategory == EModeCategory.Undefined)
        {
            a_eModeCategory = EModeCategory.Project;
        }

        text.SetText(a_eModeCategory.ToString());
    }
}   
