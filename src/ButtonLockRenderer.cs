using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DimensionMode/ButtonLockRenderer")]
public class ButtonLockRenderer : MonoBehaviour
{
    public gkButtonRenderer_VertexColor buttonRenderer_VertexColor;
    public Color lockColor;

    /// <summary>
    /// Indique que la touche est verrouillée (renderer non actif), donc entrainer la couleur de lockColor pour l'objet en question
    /// </summary>
    public void LockColor(bool a_bLock)
    {
        // Disabling the vertex-colour renderer stops it from overriding the colour, so lockColor
        // set next stays visible.
        if (a_bLock)
        {
            buttonRenderer_VertexColor.enabled = false;
            buttonRenderer_VertexColor.buttonVertexColor.VertexColor = lockColor;
        }
        else
        {
            // Unlocking only re-enables the renderer, which is then expected to restore the normal
            // colour.
            buttonRenderer_VertexColor.enabled = true;
        }
    }
}
