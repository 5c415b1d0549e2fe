/*
 * Fades the welcome screen in when press-start mode begins and out when it ends. Awake builds four
 * alpha transitions, for renderer materials, vertex colours, text meshes and sprites, all with the
 * same duration and ease type, and subscribes to the mode events. A fade-in first activates every
 * object in objectsToManage, then plays all four transitions forward. A fade-out plays them
 * backward and deactivates those objects when the renderer transition completes. Awake activates
 * the managed objects, so they are already on before the first fade-in.
 */
using System.Collections.Generic ;
using UnityEngine ;
using System;

/// <summary>
/// Welcome screen
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/Modes/StartingMode/WelcomeScreen")]
public class WelcomeScreen : MonoBehaviour
{
    //--- Public -----------------------------------------------------
    public List<Renderer> renderersToFade ;
    public List<gkVertexColor> vertexColorsToFade ;
    public List<gkTextMeshColor> textMeshColorsToFade ;
    public List<Uni2DSprite> spritesToFade ;
    /// <summary>
    /// Objects that are switched on before a fade-in and off after a fade-out; they are not faded
    /// themselves.
    /// </summary>
    public List<GameObject> objectsToManage ;

    public float fadeDuration = 1.0f ;
    /// <summary>
    /// One ease type shared by all four fades, so their alphas match at every moment.
    /// </summary>
    public gkInterpolate.EaseType fadeType ;
    //--- Private -----------------------------------------------------
    private gkFloatInterpolation m_oRenderersFadeInterpolation ;
    private gkFloatInterpolation m_oVertexColorsFadeInterpolation ;
    private gkFloatInterpolation m_oTextMeshColorsFadeInterpolation ;
    private gkFloatInterpolation m_oSpritesFadeInterpolation ;
 
    //--- Private -----------------------------------------------------
    private void Awake()
    {
        // Activated at startup, so the managed objects are on even before the first press-start
        // event.
        ActivateObjects() ;
        
        // Renderers material
        m_oRenderersFadeInterpolation = gkAlphaTransition_RendererMaterial.CreateTransition(
            renderersToFade,false,gameObject,false) ;
        m_oRenderersFadeInterpolation.InitializeTransition(0.0f, 0.0f, 1.0f, fadeDuration, fadeType) ;

        // Vertex color
        m_oVertexColorsFadeInterpolation = gkAlphaTransition_VertexColor.CreateTransition(vertexColorsToFade, gameObject, false) ;
        m_oVertexColorsFadeInterpolation.InitializeTransition(0.0f, 0.0f, 1.0f, fadeDuration,  fadeType) ;

        // Text mesh
        m_oTextMeshColorsFadeInterpolation = gkAlphaTransition_TextMeshColor.CreateTransition(textMeshColorsToFade, gameObject, false) ;
        m_oTextMeshColorsFadeInterpolation.InitializeTransition(0.0f, 0.0f, 1.0f, fadeDuration,  fadeType) ;

        // Sprites
        m_oSpritesFadeInterpolation = gkAlphaTransition_Uni2DSpriteVertexColor.CreateTransition(spritesToFade, gameObject, false) ;
        m_oSpritesFadeInterpolation.InitializeTransition(0.0f, 0.0f, 1.0f, fadeDuration,  fadeType) ;

        // Events
        ModeManager.onPressStartModeBegin += OnPressStartModeBegin;
        ModeManager.onPressStartModeEnd += OnPressStartModeEnd;
    }    
    private void OnDestroy()
    {
        ModeManager.onPressStartModeBegin -= OnPressStartModeBegin;
        ModeManager.onPressStartModeEnd -= OnPressStartModeEnd;
    }
    
    //--- Events -----------------------------------------------------
    private void OnPressStartModeBegin()
    {
        StartFadeIn() ;
    }
    private void OnPressStartModeEnd()
    {
        StartFadeOut() ;
    }

    private void StartFadeIn()
    {
        // Set flag
        FadeInBegin() ;

        // Renderers material
        m_oRenderersFadeInterpolation.PlayTransition((Action)null) ;
        
        // Vertex color
        m_oVertexColorsFadeInterpolation.PlayTransition((Action)null) ;

        // Text mesh 
        m_oTextMeshColorsFadeInterpolation.PlayTransition((Action)null) ;

        // Sprites
        m_oSpritesFadeInterpolation.PlayTransition((Action)null) ;
    }
    private void StartFadeOut()
    {
        // Renderers material
        m_oRenderersFadeInterpolation.PlayTransitionInReverse(FadeOutEnd) ;

        // Vertex color
        m_oVertexColorsFadeInterpolation.PlayTransitionInReverse(null) ;

        // Text mesh
        m_oTextMeshColorsFadeInterpolation.PlayTransitionInReverse(null) ;  

        // Sprites
        m_oSpritesFadeInterpolation.PlayTransitionInReverse(null) ;  
    }   

    private void FadeOutEnd()
    {
        // Switches the managed objects off only when the fade-out has finished, so they stay
        // visible while their alpha drops.
        DeactivateObjects() ;
    }

    private void FadeInBegin()
    {
        ActivateObjects() ;
    }



    private void DeactivateObjects()
    {
        // Deactivate all objects to manage
        foreach (GameObject l_rGameObject in objectsToManage)       
            l_rGameObject.SetActive(false) ;        
    }    
    private void ActivateObjects()
    {        
        // Activate all objects to manage
        foreach (GameObject l_rGameObject in objectsToManage)       
            l_rGameObject.SetActive(true) ;
    }
}
