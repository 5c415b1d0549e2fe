// Replacement for the gk framework's gkAlphaTransition_RendererMaterial, written from this project's callers: fades renderer.material.color alpha.
using System.Collections.Generic;
using UnityEngine;

public class gkAlphaTransition_RendererMaterial : gkAlphaTransition<Renderer>
{
    bool m_bEnableRenderersWhileVisible;

    // a_bEnableRenderersWhileVisible: renderers are enabled only while alpha > 0. a_bManageActivation: see gkFloatInterpolation.
    public static gkAlphaTransition_RendererMaterial CreateTransition(List<Renderer> a_rRenderers, bool a_bEnableRenderersWhileVisible, GameObject a_rGameObject, bool a_bManageActivation = false)
    {
        var l_oTransition = Create<gkAlphaTransition_RendererMaterial>(a_rRenderers, a_rGameObject, a_bManageActivation);
        l_oTransition.m_bEnableRenderersWhileVisible = a_bEnableRenderersWhileVisible;
        return l_oTransition;
    }

    public static gkAlphaTransition_RendererMaterial CreateTransition(Renderer a_rRenderer, bool a_bEnableRenderersWhileVisible, GameObject a_rGameObject, bool a_bManageActivation)
    {
        return CreateTransition(new List<Renderer> { a_rRenderer }, a_bEnableRenderersWhileVisible, a_rGameObject, a_bManageActivation);
    }

    protected override Color GetColor(Renderer a_rTarget) { return a_rTarget.material.color; }

    protected override void SetColor(Renderer a_rTarget, Color a_oColor)
    {
        a_rTarget.material.color = a_oColor;
        if (m_bEnableRenderersWhileVisible) a_rTarget.enabled = a_oColor.a > 0f;
    }
}
