// Replacement for the gk framework's gkAlphaTransition_TextMeshColor, written from this project's callers: fades gkTextMeshColor.color alpha.
using System.Collections.Generic;
using UnityEngine;

public class gkAlphaTransition_TextMeshColor : gkFloatInterpolation
{
    List<gkTextMeshColor> m_oTargets;

    public static gkAlphaTransition_TextMeshColor CreateTransition(List<gkTextMeshColor> a_rTargets, GameObject a_rGameObject, bool a_bManageActivation)
    {
        var l_oTransition = a_rGameObject.AddComponent<gkAlphaTransition_TextMeshColor>();
        l_oTransition.m_oTargets = a_rTargets;
        l_oTransition.m_bManageActivation = a_bManageActivation;
        return l_oTransition;
    }

    protected override void ApplyValue(float a_fValue)
    {
        foreach (gkTextMeshColor l_rTarget in m_oTargets)
        {
            Color l_oColor = l_rTarget.color;
            l_oColor.a = a_fValue;
            l_rTarget.color = l_oColor;
        }
    }
}
