// Replacement for the gk framework's gkAlphaTransition_RendererMaterial, written from this project's callers: fades renderer.material.color alpha.
using System.Collections.Generic;
using UnityEngine;

public class gkAlphaTransition_RendererMaterial : gkFloatInterpolation
{
    List<Renderer> m_oRenderers;
    bool m_bEnableRenderersWhileVisible;

    // a_bEnableRenderersWhileVisible: renderers are enabled only while alpha > 0. a_bManageActivation: see gkFloatInterpolation.
    public static gkAlphaTransition_RendererMaterial CreateTransition(List<Renderer> a_rRenderers, bool a_bEnableRenderersWhileVisible, GameObject a_rGameObject, bool a_bManageActivation = false)
    {
        var l_oTransition = a_rGameObject.AddComponent<gkAlphaTransition_RendererMaterial>();
        l_oTransition.m_oRenderers = a_rRenderers;
        l_oTransition.m_bEnableRenderersWhileVisible = a_bEnableRenderersWhileVisible;
        l_oTransition.m_bManageActivation = a_bManageActivation;
        return l_oTransition;
    }

    public static gkAlphaTransition_RendererMaterial CreateTransition(Renderer a_rRenderer, bool a_bEnableRenderersWhileVisible, GameObject a_rGameObject, bool a_bManageActivation)
    {
        return CreateTransition(new List<Renderer> { a_rRenderer }, a_bEnableRenderersWhileVisible, a_rGameObject, a_bManageActivation);
    }

    protected override void ApplyValue(float a_fValue)
    {
        foreach (Renderer l_rRenderer in m_oRenderers)
        {
            Color l_oColor = l_rRenderer.material.color;
            l_oColor.a = a_fValue;
            l_rRenderer.material.color = l_oColor;
            if (m_bEnableRenderersWhileVisible) l_rRenderer.enabled = a_fValue > 0f;
        }
    }
}
