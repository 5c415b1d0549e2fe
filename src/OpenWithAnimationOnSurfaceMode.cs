/*
 * Opens this panel with its legacy animation when surface mode begins and closes it when surface
 * mode ends. Awake builds one animation transition lasting openingDuration, subscribes to the
 * ModeManager events and hides the object. Open activates the object and plays the transition
 * forward. Close plays it backward and hides the object only when the reverse play has finished,
 * so the closing animation stays visible.
 */
using UnityEngine ;
using System ;


/// <summary>
/// OpenCloseAnimation is launched when a surface panel has been selected
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/SurfaceMode/OpenWithAnimationOnSurfaceMode")]
public class OpenWithAnimationOnSurfaceMode : MonoBehaviour
{
    public  float            openingDuration = 0.5f ;
    private gkAnimationTransition m_oOpenCloseAnimationTransition ; 
    
    private void Awake()
    {        
        // Register
        ModeManager.onSurfaceModeBegin += OnSurfaceModeBegin;
        ModeManager.onSurfaceModeEnd   += OnSurfaceModeEnd;
        
        // Create interpolation
        m_oOpenCloseAnimationTransition = gkAnimationTransition.CreateTransition(gameObject) ;
        // Uses the legacy Animation component on this object through the animation property.
        m_oOpenCloseAnimationTransition.InitializeTransition(0.0f, openingDuration, animation) ;

        // Deactivate
        Activate(false) ;        
    }             
    private void OnDestroy()
    {
        // Deregister
        ModeManager.onSurfaceModeBegin -= OnSurfaceModeBegin;
        ModeManager.onSurfaceModeEnd -= OnSurfaceModeEnd;
    }    
    
    private void OnSurfaceModeBegin()
    {   
        Open();
    }
    private void OnSurfaceModeEnd()
    {  
        Close() ; 
    }
    
    private void Open()
    {
        // The object is activated before playing so that the animation can run.
        Activate(true);
        m_oOpenCloseAnimationTransition.PlayTransition((Action)null) ;
    }
    private void Close()
    {
        m_oOpenCloseAnimationTransition.PlayTransitionInReverse(OnCloseEnd) ;
    }   
    private void OnCloseEnd()
    {
        Activate(false) ;
    }   

    private void Activate(bool a_bActive)
    {
        gameObject.SetActive(a_bActive);
    }
}
