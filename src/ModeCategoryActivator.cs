/*
 * Turns its own GameObject on or off in response to category launches. Each launch picks the
 * override registered for that category, or the default one, and schedules the activation change
 * after that override's delay.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[AddComponentMenu("PrivozaSmallBuildings/Modes/ModeCategoryActivator")]
public class ModeCategoryActivator : MonoBehaviour
{
	public Override defaultOverride;
	public OverrideByCategory[] overrideByCategory;

	Override m_rCurrentOverride;
	Dictionary<EModeCategory, OverrideByCategory> m_oOverrideByCategoryDictionnary = new Dictionary<EModeCategory, OverrideByCategory>();
	
	private void Awake ()
	{
		ModeManager.onLaunchModeCategory += OnLaunchModeCategory;
		FillDictionnary();
	}
	
	void OnDestroy()
	{
		ModeManager.onLaunchModeCategory -= OnLaunchModeCategory;
	}
	
	private void OnLaunchModeCategory (EModeCategory a_eModeCategory, EModeCategory a_ePreviousModeCategory)
	{
		OverrideByCategory overrideForCategory;
		if(m_oOverrideByCategoryDictionnary.TryGetValue(a_eModeCategory,out overrideForCategory))
		{
			LaunchOverride(overrideForCategory.activationOverride);
		}
		else
		{
			LaunchOverride(defaultOverride);
		}
	}

	void FillDictionnary()
	{
		foreach(var overrideForCategory in overrideByCategory)
		{
			// Add throws on a second entry with the same category, so each category may appear
			// only once in overrideByCategory.
			m_oOverrideByCategoryDictionnary.Add(overrideForCategory.modeCategory,overrideForCategory);
		}
	}
	
	void LaunchOverride(Override a_rOverride)
	{
		m_rCurrentOverride = a_rOverride;
		// Cancelling the pending call first means only the latest launch takes effect. For
		// example, a launch with delay 2 followed by one with delay 0.5 applies only the second.
		CancelInvokeExecuteOverride();
		InvokeExecuteOverride();
	}
	
	void InvokeExecuteOverride()
	{
		Invoke("ExecuteOverride", m_rCurrentOverride.delay);
	}
	
	void CancelInvokeExecuteOverride()
	{
		CancelInvoke("ExecuteOverride");
	}
	
	void ExecuteOverride()
	{
		// Reads m_rCurrentOverride when the delayed call fires, not when it was scheduled.
		gameObject.SetActive(m_rCurrentOverride.active);
	}
	
	[Serializable]
	public class OverrideByCategory
	{
		public EModeCategory modeCategory;
		public Override activationOverride;
	}

	[Serializable]
	public class Override
	{
		public float delay;
		public bool active;
	}
}
