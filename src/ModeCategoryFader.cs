/*
 * Fades a set of renderers in or out when categories launch. An alpha transition is built once in
 * Awake over modeCategoryRenderers. Each launch looks up whether to show for that category,
 * falling back to showByDefault, and Show or Hide then plays the transition forward or in reverse.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[AddComponentMenu("PrivozaSmallBuildings/Modes/ModeCategoryFader")]
public class ModeCategoryFader : MonoBehaviour
{
	public bool showByDefault;
	public float interpolationDuration = 1f;
	public List<Renderer> modeCategoryRenderers;
	public float alphaOnAwake;
	public ShowOverrideByCategory[] showOverrideByCategory;

	gkAlphaTransition_RendererMaterial m_oAlphaInterpolation;

	bool m_bShown;
	
	Dictionary<EModeCategory, ShowOverrideByCategory> m_oOverrideByCategoryDictionnary = new Dictionary<EModeCategory, ShowOverrideByCategory>();
	
	private void Awake ()
	{
		ModeManager.onLaunchModeCategory += OnLaunchModeCategory;
		
		m_oAlphaInterpolation = gkAlphaTransition_RendererMaterial.CreateTransition(modeCategoryRenderers, false, gameObject, true);
		m_oAlphaInterpolation.InitializeTransition(alphaOnAwake, 0f, 1f, interpolationDuration,gkInterpolate.EaseType.Linear);
		// Starts hidden, so the first launch that asks to show plays the forward transition.
		m_bShown = false;
		FillDictionnary();
	}
	
	void OnDestroy()
	{
		ModeManager.onLaunchModeCategory -= OnLaunchModeCategory;
	}
	
	private void OnLaunchModeCategory (EModeCategory a_eModeCategory, EModeCategory a_ePreviousModeCategory)
	{
		ShowOverrideByCategory overrideForCategory;
		if(m_oOverrideByCategoryDictionnary.TryGetValue(a_eModeCategory,out overrideForCategory))
		{
			ApplyOverride(overrideForCategory.show);
		}
		else
		{
			ApplyOverride(showByDefault);
		}
	}

	void ApplyOverride(bool a_bShow)
	{
		if(a_bShow)
		{
			Show();
		}
		else
		{
			Hide();
		}
	}

	void FillDictionnary()
	{
		foreach(var showOverride in showOverrideByCategory)
		{
			// Duplicate categories make Add throw, so each category may be listed only once.
			m_oOverrideByCategoryDictionnary.Add(showOverride.modeCategory,showOverride);
		}
	}
	
	void Show()
	{
		// The m_bShown guard stops consecutive launches with the same choice from restarting the
		// fade. Only a change between shown and hidden plays the transition.
		if(!m_bShown)
		{
			m_oAlphaInterpolation.PlayTransition();
			m_bShown  = true;
		}
	}
	
	void Hide()
	{
		if(m_bShown)
		{
			m_oAlphaInterpolation.PlayTransitionInReverse();
			m_bShown  = false;
		}
	}

	[Serializable]
	public class ShowOverrideByCategory
	{
		public EModeCategory modeCategory;
		public bool show;
	}
}
