/*
 * Ends starting mode after a fixed time. Each starting-mode begin event resets the elapsed time
 * and arms the timer. Update then adds up frame time, and once startingDuration is reached the
 * timer is disarmed and ModeManager is asked to move on.
 */
using UnityEngine ;


/// <summary>
/// StartingTimer.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/StartingMode/StartingTimer")]
public class StartingTimer : MonoBehaviour
{
    public float   startingDuration = 2.0f ;
    private float  m_fTimeElapsedSinceStarting = 0.0f ;
    private bool   m_bUpdateTimer = false  ;
    
    
    // ---------------------------------------------------------------
    void Awake()
    {
        ModeManager.onStartingModeBegin += OnStartingModeBegin ;
    }
    void OnDestroy()
    {
        ModeManager.onStartingModeBegin -= OnStartingModeBegin ;
    }        
  
    void Update()
    {        
        if (m_bUpdateTimer)
        {
            // Uses scaled frame time, so changing Time.timeScale speeds up or slows down the
            // countdown.
            m_fTimeElapsedSinceStarting += Time.deltaTime ;
            
            // Checked after adding the frame time: at 60 fps a duration of 2.0 fires on about the
            // 120th frame, and a duration of zero or less fires on the first Update.
            if (m_fTimeElapsedSinceStarting >= startingDuration)
            {
                // End
                m_bUpdateTimer = false ;
                // Next mode
                ModeManager.Instance.StartingEnd() ;
            }
        }
    }
    
    private void OnStartingModeBegin()
    {
        m_fTimeElapsedSinceStarting = 0.0f ;
        m_bUpdateTimer = true ;
    }
}
