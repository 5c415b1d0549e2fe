/*
 * Plays this GameObject's legacy animation and waits timeToWaitForNextScene seconds after it
 * stops. It then plays an alpha transition on renderersToFade and, when that finishes, loads the
 * next scene in build order.
 */
using UnityEngine;
using System.Collections.Generic;


[AddComponentMenu("PrivozaSmallBuildings/Logo")]
public class Logo : MonoBehaviour
{
    public float timeToWaitForNextScene = 0.5f;
    public List<Renderer> renderersToFade;
    public float fadeDuration = 1.0f;
    public gkInterpolate.EaseType fadeType;


    private bool m_bAnimationTerminated;

    private gkFloatInterpolation m_oFadeInterpolation;



    //=========================================================================================
    void Awake()
    {
        m_oFadeInterpolation = gkAlphaTransition_RendererMaterial.CreateTransition(renderersToFade, true, gameObject);
        // Prepared in Awake and played only later, from StartFade.
        m_oFadeInterpolation.InitializeTransition(0f, 0f, 1f, fadeDuration, fadeType);
    }

    //=========================================================================================
    void Start()
    {
        animation.Play();
    }

    //=========================================================================================
    void Update()
    {
        // The flag makes this branch run once. Without it, every frame after the animation stopped
        // would schedule another NextScene.
        if (!m_bAnimationTerminated && !animation.isPlaying)
        {
            m_bAnimationTerminated = true;
            InvokeNextScene();
        }
    }

    //=========================================================================================
    private void InvokeNextScene()
    {
        // Invoke finds the method by name, so renaming NextScene breaks this without a compile
        // error.
        Invoke("NextScene", timeToWaitForNextScene);
    }

    //=========================================================================================
    void NextScene()
    {
        StartFade();
    }

    //=========================================================================================
    void StartFade()
    {
        m_oFadeInterpolation.PlayTransition(OnFadeEnd);
    }

    //=========================================================================================
    void OnFadeEnd()
    {
        // Loads the scene whose build index follows the current one.
        Application.LoadLevel(Application.loadedLevel + 1);
    }
}
