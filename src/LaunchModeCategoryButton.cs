/*
 * Gates a category button behind progress. The button starts locked and unlocks once any launched
 * or unlocked category ranks at or above its own by integer value; after that, clicks ask
 * ModeManager to launch its category. Lock changes are announced through onLockButton and
 * onUnlockButton for visual listeners.
 */
using UnityEngine;
using System;

[AddComponentMenu("PrivozaSmallBuildings/Modes/LaunchModeCategoryButton")]
public class LaunchModeCategoryButton : MonoBehaviour
{
    public Action onLockButton;
    public Action onUnlockButton;
	public gkButton button;
	public EModeCategory modeCategory;
	
	bool m_bLocked;
	
	private void Awake ()
	{
		button.onClick += OnClick;
		ModeManager.onLaunchModeCategory += OnLaunchModeCategory;
		ProjectCategoryTabs.onUnlockModeCategory += OnLaunchModeCategory;
		// The initial lock is raised here, so listeners that subscribe after this Awake miss it.
		LockButton();
	}
	
	private void OnDestroy()
	{
		button.onClick -= OnClick;
		ModeManager.onLaunchModeCategory -= OnLaunchModeCategory;
		ProjectCategoryTabs.onUnlockModeCategory -= OnLaunchModeCategory;
	}
	
	void OnClick()
	{
		ModeManager.Instance.LaunchModeCategory(modeCategory);
	}
	
	private void OnLaunchModeCategory(EModeCategory a_eModeCategory, EModeCategory a_ePreviousModeCategory)
	{
		// For example, a button whose category has value 3 unlocks when category 3 or higher
		// arrives. Nothing in this class locks it again.
		if(((int)modeCategory <= (int)a_eModeCategory)
		   && m_bLocked)
		{
			UnlockButton();
		}
	}
	
	void LockButton()
	{
		button.enabled = false;
		m_bLocked = true;

        if (onLockButton != null)
        {
            onLockButton();
        }
	}
	
	void UnlockButton()
	{
		button.enabled = true;
		m_bLocked = false;

        if (onUnlockButton != null)
        {
            onUnlockButton();
        }
	}
}
