// Replacement for the gk framework's gkAlphaTransition_VertexColor, written from this project's callers: fades gkVertexColor.VertexColor alpha.
using System.Collections.Generic;
using UnityEngine;

public class gkAlphaTransition_VertexColor : gkAlphaTransition<gkVertexColor>
{
    public static gkAlphaTransition_VertexColor CreateTransition(List<gkVertexColor> a_rTargets, GameObject a_rGameObject, bool a_bManageActivation)
    {
        return Create<gkAlphaTransition_VertexColor>(a_rTargets, a_rGameObject, a_bManageActivation);
    }

    protected override Color GetColor(gkVertexColor a_rTarget) { return a_rTarget.VertexColor; }

    protected override void SetColor(gkVertexColor a_rTarget, Color a_oColor) { a_rTarget.VertexColor = a_oColor; }
}
