// Replacement for the gk framework's gkAlphaTransition_Uni2DSpriteVertexColor, written from this project's callers: fades Uni2DSprite.VertexColor alpha.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// CreateTransition defers to the generic Create, and the colour hooks read and write each sprite's
/// VertexColor.
/// </summary>
public class gkAlphaTransition_Uni2DSpriteVertexColor : gkAlphaTransition<Uni2DSprite>
{
    public static gkAlphaTransition_Uni2DSpriteVertexColor CreateTransition(List<Uni2DSprite> a_rTargets, GameObject a_rGameObject, bool a_bManageActivation)
    {
        return Create<gkAlphaTransition_Uni2DSpriteVertexColor>(a_rTargets, a_rGameObject, a_bManageActivation);
    }

    protected override Color GetColor(Uni2DSprite a_rTarget) { return a_rTarget.VertexColor; }

    protected override void SetColor(Uni2DSprite a_rTarget, Color a_oColor) { a_rTarget.VertexColor = a_oColor; }
}
