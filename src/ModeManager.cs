/*
 * Central singleton state machine with two levels: a category, broadcast on every launch through
 * onLaunchModeCategory with the new and previous values, and a mode within it, announced through
 * paired static begin and end events. LaunchModeCategory always ends the running mode and resets
 * it to None before choosing a new mode for Dimensions, Configuration or Splash; other categories
 * leave the mode at None. Start launches Splash, which enters PressStart; PressStart moves to
 * Starting, and StartingEnd hands over to the Project category. Surface editing is entered only
 * from Orbital and bays editing only from Dimensions, each returning to the mode it came from.
 */
using UnityEngine;
using System;

[AddComponentMenu("PrivozaSmallBuildings/Modes/ModeManager")]
public class ModeManager : MonoBehaviour 
{
	private EModeCategory m_eModeCategory;
	private EMode m_eMode;
	private BuildingSurface m_rEditedSurface;

	/// <summary>
	/// Static, so it outlives any instance, and subscribers must remove themselves, as the
	/// listeners do in OnDestroy.
	/// </summary>
	public static Action<EModeCategory, EModeCategory> onLaunchModeCategory;

	public static Action onPressStartModeBegin;
	public static Action onPressStartModeEnd;
	
	public static Action onStartingModeBegin;
	public static Action onStartingModeEnd;
	
	public static Action onDimensionsModeBegin;
	public static Action onDimensionsModeEnd;
	
	public static Action onOrbitalModeBegin;
	public static Action onOrbitalModeEnd;

	public static Action onSurfaceModeBegin;
	public static Action onSurfaceModeEnd;
	
	public static Action onBaysModeBegin;
	public static Action onBaysModeEnd;

	public EMode Mode
	{
		get {return m_eMode;}
	}
	
	public EModeCategory ModeCategory
	{
		get {return m_eModeCategory;}
	}	
	
	public BuildingSurface EditedSurface
	{
		get {return m_rEditedSurface;}
	}

    public static string GetCategoryName(EModeCategory a_eModeCategory)
    {
        return Localisation.GetString(GetCategoryNameID(a_eModeCategory));
    }

    public static string GetCategoryNameID(EModeCategory a_eModeCategory)
    {
        // For example, Project gives "Category_Project", the key GetCategoryName passes to
        // Localisation.
        return "Category_" + a_eModeCategory;
    }

	public void PressStart()
	{
		// Ignored outside PressStart, so repeated presses cannot restart the sequence.
		if(m_eMode == EMode.PressStart)
		{
			StopMode(m_eMode);
			StartStartingMode();
		}
	}
	
	public void StartingEnd()
	{
		if(m_eMode == EMode.Starting)
		{
			StopMode(m_eMode);
			// Set to None before launching so that LaunchModeCategory's own StopMode call does not
			// end Starting a second time.
			m_eMode = EMode.None;
			LaunchModeCategory(EModeCategory.Project);
		}
	}
	
	public void PreviousModeCategory()
	{
		// Splash and Structure bound the step by integer value. For example, Next from Structure
		// relaunches Structure, stopping and restarting its mode rather than wrapping.
		EModeCategory newMode = (EModeCategory)Mathf.Clamp((int)m_eModeCategory -1, (int)EModeCategory.Splash, (int)EModeCategory.Structure);
		LaunchModeCategory(newMode);
	}

	public void NextModeCategory()
	{
		EModeCategory newMode = (EModeCategory)Mathf.Clamp((int)m_eModeCategory +1, (int)EModeCategory.Splash, (int)EModeCategory.Structure);
		LaunchModeCategory(newMode);
	}
	
	public void LaunchModeCategory(EModeCategory a_eModeCategory)
	{
		StopMode(m_eMode);
		m_eMode = EMode.None;

		// The previous category is kept so listeners can react to the transition; during the
		// event, the mode is already None.
		EModeCategory previousModeCategory = m_eModeCategory;
		m_eModeCategory = a_eModeCategory;

        if (onLaunchModeCategory != null)
        {
			onLaunchModeCategory(m_eModeCategory, previousModeCategory);
		}

		// The mode starts only after the category event, so category listeners run before any
		// mode-begin event.
		switch (m_eModeCategory)
		{
			case EModeCategory.Dimensions:
				{
					LaunchDimensions();
					break;
				}
			case EModeCategory.Configuration:
				{
					LaunchConfiguration();
					break;
				}
			case EModeCategory.Splash:
				{
					StartPressStartMode();
					break;
				}
		}
	}
	
	public void StartSurfaceEdition(BuildingSurface a_rSurface)
	{
		if(m_eMode == EMode.Orbital)
		{
			// The orbital end event fires before the surface begin event, and the same
			// stop-then-start order holds in the three methods below.
			StopOrbitalMode();
			StartSurfaceMode(a_rSurface);
		}
	}
	
	public void QuitSurfaceEdition()
	{
		if(m_eMode == EMode.Surface)
		{
			StopSurfaceMode();
			StartOrbitalMode();
		}
	}
	
	public void StartBaysEdition()
	  {
        if (m_eMode == EMode.Dimensions)
        {
            StopDimensionsMode();
            StartBaysMode();
        }
	}
	
	public void QuitBaysEdition()
	{
        if (m_eMode == EMode.Bays)
        {
            StopBaysMode();
            StartDimensionsMode();
        }
	}

	#region Awake and Start Methods
	void Awake()
	{
		// A second ModeManager destroys its whole GameObject, not just this component, and the
		// first instance stays registered.
		if(ms_oInstance == null)
		{
			ms_oInstance = this;
		}
		else
		{
			Debug.LogWarning("A singleton can only be instantiated once!");
			Destroy(gameObject);
			return;
		}
	}
	
	void Start()
	{
		// Launching in Start means components present at scene load have already subscribed in
		// their Awake before the first broadcast.
		LaunchModeCategory(EModeCategory.Splash);
	}
	#endregion
	
	#region Mode Methods
	void LaunchConfiguration()
	{
		if(m_eMode != EMode.Orbital || m_eMode != EMode.Surface)
		{
			StopMode(m_eMode);
			StartOrbitalMode();
		}
	}
	
	void LaunchDimensions()
	{
		// Reached from LaunchModeCategory after the mode was reset to None, so this branch is
		// taken there.
		if(m_eMode != EMode.Dimensions)
		{
			StopMode(m_eMode);
			StartDimensionsMode();
		}
	}

	/// <summary>
	/// Only fires the end event and cleanup; callers assign the next m_eMode. None and unlisted
	/// modes do nothing.
	/// </summary>
	void StopMode(EMode a_eMode)
	{
		switch (a_eMode)
		{
			case EMode.PressStart:
				{
					StopPressStartMode();
					break;
				}
			case EMode.Starting:
				{
					StopStartingMode();
					break;
				}
			case EMode.Dimensions:
				{
					StopDimensionsMode();
					break;
				}
			case EMode.Orbital:
				{
					StopOrbitalMode();
					break;
				}
			case EMode.Surface:
				{
					StopSurfaceMode();
					break;
				}
			case EMode.Bays:
				{
					StopBaysMode();
					break;
				}
		}
	}
	#endregion

	#region PressStart Mode Methods
	void StartPressStartMode()
	{
		m_eMode = EMode.PressStart;
		NotifyPressStartModeBegin();
	}
	
	void StopPressStartMode()
	{
		NotifyPressStartModeEnd();
	}
	
	void NotifyPressStartModeBegin()
	{
        if (onPressStartModeBegin != null)
        {
			onPressStartModeBegin();
		}
	}

	void NotifyPressStartModeEnd()
	{
        if (onPressStartModeEnd != null)
        {
			onPressStartModeEnd();
		}
	}
	#endregion

	#region Starting Methods
	void StartStartingMode()
	{
		m_eMode = EMode.Starting;
		NotifyStartingModeBegin();
	}
	
	void StopStartingMode()
	{
		NotifyStartingModeEnd();
	}
	
	void NotifyStartingModeBegin()
	{
        if (onStartingModeBegin != null)
        {
			onStartingModeBegin();
		}
	}

	void NotifyStartingModeEnd()
	{
        if (onStartingModeEnd != null)
        {
			onStartingModeEnd();
		}
	}
	#endregion
	
	#region Dimensions Methods
	void StartDimensionsMode()
	{
		m_eMode = EMode.Dimensions;
		NotifyDimensionsModeBegin();
	}
	
	void StopDimensionsMode()
	{
		NotifyDimensionsModeEnd();
	}
	
	void NotifyDimensionsModeBegin()
	{
        if (onDimensionsModeBegin != null)
        {
			onDimensionsModeBegin();
		}
	}

	void NotifyDimensionsModeEnd()
	{
        if (onDimensionsModeEnd != null)
        {
			onDimensionsModeEnd();
		}
	}
	#endregion
	
	#region Orbital Methods
	void StartOrbitalMode()
	{
		m_eMode = EMode.Orbital;
		NotifyOrbitalModeBegin();
	}
	
	void StopOrbitalMode()
	{
		NotifyOrbitalModeEnd();
	}
	
	void NotifyOrbitalModeBegin()
	{
        if (onOrbitalModeBegin != null)
        {
			onOrbitalModeBegin();
		}
	}

	void NotifyOrbitalModeEnd()
	{
        if (onOrbitalModeEnd != null)
        {
			onOrbitalModeEnd();
		}
	}
	#endregion
	
	#region Surface Methods
	void StartSurfaceMode(BuildingSurface a_rSurface)
	{
		m_eMode = EMode.Surface;
		m_rEditedSurface = a_rSurface;
		// The surface is told to start editing before listeners hear that the mode began, so a
		// non-null surface is required.
		m_rEditedSurface.StartSurfaceEditing();
		NotifySurfaceModeBegin();
	}
	
	void StopSurfaceMode()
	{
        // A missing surface skips the call, and the reference is cleared either way before
        // listeners are told.
        if (m_rEditedSurface != null)
        {
			m_rEditedSurface.StopSurfaceEditing();
		}

		m_rEditedSurface = null;
		NotifySurfaceModeEnd();
	}
	
	void NotifySurfaceModeBegin()
	{
        if (onSurfaceModeBegin != null)
        {
			onSurfaceModeBegin();
		}
	}

	void NotifySurfaceModeEnd()
	{
        if (onSurfaceModeEnd != null)
        {
			onSurfaceModeEnd();
		}
	}
	#endregion
	
	#region Bays Methods
	void StartBaysMode()
	{
		m_eMode = EMode.Bays;
		NotifyBaysModeBegin();
	}
	
	void StopBaysMode()
	{
		NotifyBaysModeEnd();
	}
	
	void NotifyBaysModeBegin()
	{
        if (onBaysModeBegin != null)
        {
			onBaysModeBegin();
		}
	}

	void NotifyBaysModeEnd()
	{
        if (onBaysModeEnd != null)
        {
			onBaysModeEnd();
		}
	}
	#endregion
	
	#region Singleton
	/// <summary>
	/// Assigned by the first Awake; until then, Instance returns null.
	/// </summary>
	static ModeManager ms_oInstance;
	public static ModeManager Instance {get {return ms_oInstance;}}
	#endregion
}
