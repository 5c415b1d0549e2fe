using UnityEngine ;


/// <summary>
/// This component should be placed on a game object having an animation (the only one type of Animation option available is in legacy format).
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/StartingMode/StartingAnimation")]
public class StartingAnimation : MonoBehaviour
{ 
    public float delay ;
    public float duration = 1.0f ; 

    
    private void Start()
    {        
        ModeManager.onPressStartModeBegin += OnPressStartModeBegin ;
        ModeManager.onStartingModeBegin   += OnStartingModeBegin ;
        ModeManager.onStartingModeEnd     += OnStartingModeEnd ;
        
        // The clip is held at frame 0 with speed 0 until starting mode begins.
        GoToAndStopToAnimationBeginning() ;
    }

    private void OnDestroy()
    {
        ModeManager.onPressStartModeBegin -= OnPressStartModeBegin ;
        ModeManager.onStartingModeBegin   -= OnStartingModeBegin ;
        ModeManager.onStartingModeEnd     -= OnStartingModeEnd ;

        
    }

    /// <summary>
    /// On a new session the clip plays backward to its beginning, after the same delay.
    /// </summary>
    private void OnPressStartModeBegin()
    {
        // This method has to be called to fix an issue : when the application is launch for a second time (a new session) the animation was goes to its end
        InvokePlayAnimationToBeginning() ;
    }   
    private void OnStartingModeBegin()
    {
        // When starting mode has begun
        // Play (eventually after a delay)
        InvokePlayAnimationFromBeginning() ;
    }
    /// <summary>
    /// At the end of starting mode every copy snaps to its last frame, whatever its delay.
    /// </summary>
    private void OnStartingModeEnd()
    {
        GoToAndStopToAnimationEnd() ;
    } 
            
    private void GoToAndStopAtAnimationBeginning()
    {
        // Pending delayed plays are cancelled first so they cannot override the frozen pose.
        CancelPlayAnimationToBeginning() ;
        CancelPlayAnimationFromBeginning() ;
        
        AnimationState l_oState = animation[animation.clip.name];
        animation.Play();
        l_oState.speed = 0.0f;
        l_oState.normalizedTime = 0f ;          
    } 

    private void GoToAndStopToAnimationBeginning()
    {
        CancelPlayAnimationToBeginning() ;
        CancelPlayAnimationFromBeginning() ;

        AnimationState l_oState = animation[animation.clip.name] ;
        animation.Play() ;
        l_oState.speed = 0.0f ;
        l_oState.normalizedTime = 0.0f ;
    }   
    private void GoToAndStopToAnimationEnd()
    {
        CancelPlayAnimationToBeginning() ;
        CancelPlayAnimationFromBeginning() ;
        
        AnimationState l_oState = animation[animation.clip.name];
        animation.Play();
        l_oState.speed = 0.0f;
        // normalizedTime 1 is the last frame of the clip.
        l_oState.normalizedTime = 1f ;          
    }   
    
    
    private void InvokePlayAnimationFromBeginning()
    {
        // Invoke goes by method name, so renaming PlayAnimationFromBeginning breaks this call
        // without a compile error.
        Invoke("PlayAnimationFromBeginning",delay) ;       
    }
    private void CancelPlayAnimationFromBeginning()
    {
        CancelInvoke("PlayAnimationFromBeginning") ; 
    } 

    private void InvokePlayAnimationToBeginning()
    {
        Invoke("PlayAnimationToBeginning",delay) ;       
    }
    private void CancelPlayAnimationToBeginning()
    {
        CancelInvoke("PlayAnimationToBeginning") ; 
    }   
    
    private void PlayAnimationFromBeginning()
    {
        // A zero or negative duration would break the speed division, so the clip jumps straight
        // to its end.
        if (duration <= 0.0f)
        {
            GoToAndStopToAnimationEnd() ;
            return ;
        }
        
        AnimationState l_oState = animation[animation.clip.name];        
        animation.Play() ;
        // Speed is scaled so the whole clip lasts duration seconds, for example a 2 s clip with a
        // 0.5 s duration plays at speed 4.
        l_oState.speed = l_oState.length / duration ;        
    }      
    private void PlayAnimationToBeginning()
    {        
        // As in the forward play, a zero or negative duration jumps straight to the beginning.
        if (duration <= 0.0f)
        {
            GoToAndStopToAnimationBeginning() ;
            return ;
        }

        AnimationState l_oState = animation[animation.clip.name];
        animation.Play();
        // Negative speed plays the clip backward.
        l_oState.speed = -l_oState.length / duration;   
    }    
}
