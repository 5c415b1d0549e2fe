/*
 * Shows a per-category mock-up image. Each launch loads a texture from Resources named "Mockshots"
 * plus the category's enum name and fades it in, or fades out when no such texture exists.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Modes/ModeCategoryScreenMockUp")]
public class ModeCategoryScreenMockUp : MonoBehaviour
{
    public Renderer mockUpRenderer;
	public float fadeDuration;
	
	gkAlphaTransition_RendererMaterial m_oFadeInterpolation;
	
	void Awake () 
	{
		// Deactivating itself here still leaves the static event subscription live, so launches
		// reach this component while it is hidden.
		gameObject.SetActive(false);
		ModeManager.onLaunchModeCategory += OnLaunchModeCategory;
		m_oFadeInterpolation = gkAlphaTransition_RendererMaterial.CreateTransition(mockUpRenderer, false, gameObject, true);
		m_oFadeInterpolation.InitializeTransition(0,0, 1, fadeDuration,gkInterpolate.EaseType.Linear);
    }

	void OnDestroy()
	{
		ModeManager.onLaunchModeCategory -= OnLaunchModeCategory;
	}

	void OnLaunchModeCategory (EModeCategory a_eModeCategory, EModeCategory a_ePreviousModeCategory)
    {
        // Concatenating an enum uses the member name, so, for example, Project loads
        // "MockshotsProject".
        var mockUpTexture = Resources.Load("Mockshots"+a_eModeCategory) as Texture2D;
		if(mockUpTexture == null)
		{
			Hide();
		}
		else
		{
			mockUpRenderer.material.mainTexture = mockUpTexture;
			Show();
		}
    }	
	void Show () 
	{
		OnShowBegin();
		m_oFadeInterpolation.PlayTransition();
	}
		
	void Hide () 
	{
		// The object is deactivated only once the reverse fade finishes, through the OnHideEnd
		// callback. Show, by contrast, activates it before fading in so the fade is visible.
		m_oFadeInterpolation.PlayTransitionInReverse(OnHideEnd);
	}
	
	void OnShowBegin()
	{
		gameObject.SetActive(true);
		mockUpRenderer.enabled = true;
	}
	
	void OnHideEnd()
	{
		gameObject.SetActive(false);
		mockUpRenderer.enabled = false;
	}
}
