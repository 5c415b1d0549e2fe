using System;
using UnityEngine;

/// <summary>
/// Keeps the furthest category the project has reached: each launched category later in enum order
/// moves it on; a loaded project sets it directly.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/Modes/ProjectCategoryTabs")]
public class ProjectCategoryTabs : MonoBehaviour
{
    // Raised when the furthest category is set directly, with the new and the previous one, so
    // the tabs unlock as if that category had been launched.
    public static Action<EModeCategory, EModeCategory> onUnlockModeCategory;

    private EModeCategory m_eLastUnlockedModeCategory = EModeCategory.Undefined;

    public EModeCategory LastUnlockedModeCategory
    {
        get { return m_eLastUnlockedModeCategory; }
        set
        {
            EModeCategory l_ePreviousModeCategory = m_eLastUnlockedModeCategory;
            m_eLastUnlockedModeCategory = value;
            if (onUnlockModeCategory != null)
                onUnlockModeCategory(value, l_ePreviousModeCategory);
        }
    }

    #region MonoBehaviour interface
    private void Awake()
    {
        ModeManager.onLaunchModeCategory += OnLaunchModeCategory;
    }

    private void OnDestroy()
    {
        ModeManager.onLaunchModeCategory -= OnLaunchModeCategory;
    }
    #endregion

    private void OnLaunchModeCategory(EModeCategory a_eModeCategory, EModeCategory a_ePreviousModeCategory)
    {
        if ((int)a_eModeCategory > (int)m_eLastUnlockedModeCategory)
            m_eLastUnlockedModeCategory = a_eModeCategory;
    }
}
