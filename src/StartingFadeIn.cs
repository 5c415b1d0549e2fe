/*
 * Fades the listed sprites and vertex colours in from transparent as soon as the object starts. It
 * uses two transitions with the same duration and linear easing, each played forward once with no
 * callback. Nothing plays them back, so the faded objects stay visible afterwards.
 */
using System.Collections.Generic ;
using UnityEngine ;

[AddComponentMenu("PrivozaSmallBuildings/StartingMode/StartingFadeIn")]
public class StartingFadeIn : MonoBehaviour
{  
    public List<Uni2DSprite> spritesToFade ;
    public List<gkVertexColor> vertexColorsToFade ;
    public float fadeDuration = 0.5f ;

    private gkAlphaTransition_Uni2DSpriteVertexColor m_oFadeInTransition_Sprites ;
    private gkAlphaTransition_VertexColor m_oFadeInTransition_VertexColors ;

    void Start()
    {       
        m_oFadeInTransition_Sprites = gkAlphaTransition_Uni2DSpriteVertexColor.CreateTransition(spritesToFade, gameObject, false) ;
        m_oFadeInTransition_Sprites.InitializeTransition(0.0f, 0.0f, 1.0f, fadeDuration, gkInterpolate.EaseType.Linear) ;

        m_oFadeInTransition_VertexColors = gkAlphaTransition_VertexColor.CreateTransition(vertexColorsToFade, gameObject, false) ;
        m_oFadeInTransition_VertexColors.InitializeTransition(0.0f, 0.0f, 1.0f, fadeDuration, gkInterpolate.EaseType.Linear) ;

        m_oFadeInTransition_Sprites.PlayTransition((System.Action)null) ;
        m_oFadeInTransition_VertexColors.PlayTransition((System.Action)null) ;
    }
}
