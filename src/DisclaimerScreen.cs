/*
 * Fades a disclaimer in and out by driving the alpha of text meshes and vertex colours with two
 * transitions created in Awake. Show activates the object and plays both transitions forward. Hide
 * plays them backward and deactivates the object when the text-mesh transition ends. Awake leaves
 * the object inactive with both transitions ready, so the screen is hidden until Show is called.
 */
using System.Collections.Generic ;
using UnityEngine ;


/// <summary>
/// Disclaimer screen.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/Modes/StartingMode/DisclaimerScreen")]
public class DisclaimerScreen : MonoBehaviour
{
    //--- Public -----------------------------------------------------
    public List<gkTextMeshColor> textMeshColorsToFade ;
    public List<gkVertexColor> vertexColorsToFade ;
    public float fadeDuration = 1.0f ;    
    //--- Private -----------------------------------------------------
    private gkAlphaTransition_TextMeshColor m_oTextMeshColorsFadeInterpolation ;
    private gkAlphaTransition_VertexColor m_oVertexColorsFadeInterpolation ;
    //--- Public -----------------------------------------------------
    public void Show()
    {
        StartFadeIn() ;
    }
    public void Hide()
    {
        StartFadeOut() ;
    }   
    //--- Private -----------------------------------------------------
    private void Awake()
    {
        Deactivate() ;

        // Text mesh
        m_oTextMeshColorsFadeInterpolation = gkAlphaTransition_TextMeshColor.CreateTransition(textMeshColorsToFade, gameObject, false) ;
        // The vertex-colour transition below uses the same arguments, with the same duration and
        // linear easing, so the two fades run in step.
        m_oTextMeshColorsFadeInterpolation.InitializeTransition(0.0f, 0.0f, 1.0f, fadeDuration, gkInterpolate.EaseType.Linear) ;

        // Vertex color
        m_oVertexColorsFadeInterpolation = gkAlphaTransition_VertexColor.CreateTransition(vertexColorsToFade, gameObject, false) ;
        m_oVertexColorsFadeInterpolation.InitializeTransition(0.0f, 0.0f, 1.0f, fadeDuration, gkInterpolate.EaseType.Linear) ;
    }

    private void StartFadeIn()
    {
        // The object is activated before the fades start so that they are visible while they play.
        Activate() ;

        // Text mesh 
        m_oTextMeshColorsFadeInterpolation.PlayTransition((System.Action)null) ;

        // Vertex color
        m_oVertexColorsFadeInterpolation.PlayTransition((System.Action)null) ;
    }
    private void StartFadeOut()
    {
        // Text mesh
        m_oTextMeshColorsFadeInterpolation.PlayTransitionInReverse(Deactivate) ; 

        // Vertex color
        m_oVertexColorsFadeInterpolation.PlayTransitionInReverse(null) ;  
    }   

    private void Deactivate()
    {
        gameObject.SetActive(false) ;
    }    
    private void Activate()
    {
        gameObject.SetActive(true) ;
    }
}
