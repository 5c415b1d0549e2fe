/*
 * Rebuilds the wall frames when the app enters the sub-surface mode categories, but only after the
 * building's shape or dimensions have changed. A dirty flag records the change, and a
 * mode-category event does the rebuild.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Building/WallFrames/InitializeWallFrames")]
public class InitializeWallFrames : BuildingShapeAndDimensionsAttribute
{
	#region Private
	/// <summary>
	/// Starts as true, so the first entry into the sub-surface categories always builds the frames.
	/// </summary>
	private bool m_bNeedToInitialize = true;
	#endregion
	
	#region Override BuildingShapeAndDimensionsAttribute
	protected override void OnShapeOrDimensionChange()
	{
		m_bNeedToInitialize = true;
	}
	
	protected override void Awake()
	{
		ModeManager.onLaunchModeCategory += OnLaunchModeCategory;
		
		base.Awake();
	}
	
	protected override void OnDestroy()
	{
		ModeManager.onLaunchModeCategory -= OnLaunchModeCategory;
	
		base.OnDestroy();
	}
	#endregion
	
	#region Callbacks
	private void OnLaunchModeCategory(EModeCategory a_eCategory, EModeCategory a_ePreviousCategory)
	{
		// Fires only on an upward crossing: a previous category below SubSurface and a new one at
		// or above it. Moves within or above SubSurface do not fire.
		if (a_ePreviousCategory < EModeCategory.SubSurface && EModeCategory.SubSurface <= a_eCategory)
		{
			InitializeWallFramesIfNeeded();
		}
	}
	#endregion
	
	#region Private
	private void InitializeWallFramesIfNeeded()
	{
		if (m_bNeedToInitialize)
		{
			WallFrames.Instance.Initialize();
			m_bNeedToInitialize = false;
		}
	}
	#endregion
}
