// Replacement for the gk framework's gkAlphaTransition_Uni2DSpriteVertexColor, written from this project's callers: fades Uni2DSprite.VertexColor alpha.
using System.Collections.Generic;
using UnityEngine;

public class gkAlphaTransition_Uni2DSpriteVertexColor : gkFloatInterpolation
{
    List<Uni2DSprite> m_oTargets;

    public static gkAlphaTransition_Uni2DSpriteVertexColor CreateTransition(List<Uni2DSprite> a_rTargets, GameObject a_rGameObject, bool a_bManageActivation)
    {
        var l_oTransition = a_rGameObject.AddComponent<gkAlphaTransition_Uni2DSpriteVertexColor>();
        l_oTransition.m_oTargets = a_rTargets;
        l_oTransition.m_bManageActivation = a_bManageActivation;
        return l_oTransition;
    }

    protected override void ApplyValue(float a_fValue)
    {
        foreach (Uni2DSprite l_rTarget in m_oTargets)
        {
            Color l_oColor = l_rTarget.VertexColor;
            l_oColor.a = a_fValue;
            l_rTarget.VertexColor = l_oColor;
        }
    }
}
