/*
 * Swaps the look of one renderer per category. Each launch looks up an override for the new
 * category, or falls back to the default texture and material, and applies the result.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[AddComponentMenu("PrivozaSmallBuildings/Modes/ModeCategoryRenderer")]
public class ModeCategoryRenderer : MonoBehaviour
{
	public Texture2D defaultTexture;
	public Material defaultMaterial;
	public Renderer modeCategoryRenderer;
	public ModeCategoryRenderOverride[] overrideByModeCategory;
	
	Dictionary<EModeCategory, ModeCategoryRenderOverride> m_oRenderOverrideByModeCategoryDictionnary = new Dictionary<EModeCategory, ModeCategoryRenderOverride>();
	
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
		ModeCategoryRenderOverride renderOverride;
		if(m_oRenderOverrideByModeCategoryDictionnary.TryGetValue(a_eModeCategory,out renderOverride))
		{
			ApplyRenderParameters(renderOverride.texture, renderOverride.material);
		}
		else
		{
			ApplyRenderParameters(defaultTexture, defaultMaterial);
		}
	}

	void FillDictionnary()
	{
		foreach(var renderOverride in overrideByModeCategory)
		{
			// Add throws if two overrides share a category.
			m_oRenderOverrideByModeCategoryDictionnary.Add(renderOverride.modeCategory,renderOverride);
		}
	}
	
	void ApplyRenderParameters(Texture2D a_rTexture, Material a_rMaterial)
	{
		// A texture wins over a material: when a texture is set, only the current material's main
		// texture changes and the material field is ignored. When both are null, the renderer is
		// left as it was.
		if(a_rTexture
		   != null)
		{
			// Renderer.material gives this renderer its own material instance, so the texture swap
			// does not reach other renderers sharing the asset.
			modeCategoryRenderer.material.mainTexture = a_rTexture;
		}
		else if(a_rMaterial != null)
		{
			modeCategoryRenderer.material = a_rMaterial;
		}
	}

	[Serializable]
	public class ModeCategoryRenderOverride
	{
		public EModeCategory modeCategory;
		public Texture2D texture;
		public Material material;
	}
}
