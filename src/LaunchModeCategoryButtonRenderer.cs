/*
 * Animates a category button's vertex-colour intensity. When the button locks, it disables the
 * button renderer and drops intensity to lockAlpha. When the button unlocks, it re-enables that
 * renderer and eases intensity up to 1 over unlockingDuration seconds, advancing once per Update.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Modes/LaunchModeCategoryButtonRenderer")]
public class LaunchModeCategoryButtonRenderer : MonoBehaviour
{
	public float lockAlpha = .6f;
	public float unlockingDuration = .5f;
	public gkInterpolate.EaseType interpolation;
	public LaunchModeCategoryButton launchModeCategoryButton;

	bool m_bUnlocking;
	float m_fUnlockingTimeElapsed;

	gkButtonRenderer_VertexColorComponentIntensity m_rButtonRenderer;
	gkVertexColor m_rVertexColor;
	
	void Awake ()
	{
		m_rButtonRenderer = GetComponent<gkButtonRenderer_VertexColorComponentIntensity>();
		m_rVertexColor = GetComponent<gkVertexColor>();
		
		launchModeCategoryButton.onUnlockButton += OnUnlockButton;
		launchModeCategoryButton.onLockButton += OnLockButton;
	}
	
	void Update () 
	{
		if(m_bUnlocking)
		{
			UpdateUnlocking();
		}
	}
	
	void OnDestroy()
	{
		launchModeCategoryButton.onUnlockButton -= OnUnlockButton;
		launchModeCategoryButton.onLockButton -= OnLockButton;
	}
	
	void OnLockButton()
	{	
		m_rButtonRenderer.enabled = false;
		SetUnlockingPercent(0);
	}
	
	void OnUnlockButton()
	{
		m_rButtonRenderer.enabled = true;
		m_bUnlocking = true;
		m_fUnlockingTimeElapsed = 0;
	}
	
	void UpdateUnlocking()
	{
		m_fUnlockingTimeElapsed += Time.deltaTime;
		
		// A zero or negative duration snaps straight to full progress, which also keeps the
		// division below from dividing by zero. For example, a duration of 0.5 with 0.25s elapsed
		// gives 0.5 progress.
		if(unlockingDuration <= 0f || m_fUnlockingTimeElapsed >= unlockingDuration)
		{
			SetUnlockingPercent(1);
			m_bUnlocking = false;
		}
		else
		{
			SetUnlockingPercent(m_fUnlockingTimeElapsed / unlockingDuration);
		}
	}
	
	void SetUnlockingPercent(float a_fUnlockingPercent)
	{
		var function = gkInterpolate.Ease(interpolation);
		// lockAlpha is the start value and 1 - lockAlpha the change, with progress as the time
		// over a length of 1. So progress 0 gives lockAlpha and progress 1 gives full intensity of
		// 1.
		var newIntensity =  function(lockAlpha, 1f-lockAlpha, a_fUnlockingPercent, 1f);
		m_rVertexColor.Intensity = newIntensity;
	}
}
