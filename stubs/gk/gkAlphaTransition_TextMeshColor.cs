// Replacement for the gk framework's gkAlphaTransition_TextMeshColor, written from this project's callers: fades gkTextMeshColor.color alpha.
using System.Collections.Generic;
using UnityEngine;

public class gkAlphaTransition_TextMeshColor : gkAlphaTransition<gkTextMeshColor>
{
    public static gkAlphaTransition_TextMeshColor CreateTransition(List<gkTextMeshColor> a_rTargets, GameObject a_rGameObject, bool a_bManageActivation)
    {
        return Create<gkAlphaTransition_TextMeshColor>(a_rTargets, a_rGameObject, a_bManageActivation);
    }

    protected override Color GetColor(gkTextMeshColor a_rTarget) { return a_rTarget.color; }

    protected override void SetColor(gkTextMeshColor a_rTarget, Color a_oColor) { a_rTarget.color = a_oColor; }
}
