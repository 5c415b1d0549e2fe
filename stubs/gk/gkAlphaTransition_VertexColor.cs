// Replacement for the gk framework's gkAlphaTransition_VertexColor, written from this project's callers: fades gkVertexColor.VertexColor alpha.
using System.Collections.Generic;
using UnityEngine;

public class gkAlphaTransition_VertexColor : gkFloatInterpolation
{
    List<gkVertexColor> m_oTargets;

    public static gkAlphaTransition_VertexColor CreateTransition(List<gkVertexColor> a_rTargets, GameObject a_rGameObject, bool a_bManageActivation)
    {
        var l_oTransition = a_rGameObject.AddComponent<gkAlphaTransition_VertexColor>();
        l_oTransition.m_oTargets = a_rTargets;
        l_oTransition.m_bManageActivation = a_bManageActivation;
        return l_oTransition;
    }

    protected override void ApplyValue(float a_fValue)
    {
        foreach (gkVertexColor l_rTarget in m_oTargets)
        {
            Color l_oColor = l_rTarget.VertexColor;
            l_oColor.a = a_fValue;
            l_rTarget.VertexColor = l_oColor;
        }
    }
}
