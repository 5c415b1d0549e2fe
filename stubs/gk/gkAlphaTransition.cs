// Replacement for the gk framework's alpha transitions, written from this project's callers: the part they share, fading the alpha of one colour of each target.
using System.Collections.Generic;
using UnityEngine;

public abstract class gkAlphaTransition<T> : gkFloatInterpolation
{
    List<T> m_oTargets;

    protected static TTransition Create<TTransition>(List<T> a_rTargets, GameObject a_rGameObject, bool a_bManageActivation) where TTransition : gkAlphaTransition<T>
    {
        var l_oTransition = a_rGameObject.AddComponent<TTransition>();
        l_oTransition.m_oTargets = a_rTargets;
        l_oTransition.m_bManageActivation = a_bManageActivation;
        return l_oTransition;
    }

    protected abstract Color GetColor(T a_rTarget);

    protected abstract void SetColor(T a_rTarget, Color a_oColor);

    protected override void ApplyValue(float a_fValue)
    {
        foreach (T l_rTarget in m_oTargets)
        {
            Color l_oColor = GetColor(l_rTarget);
            l_oColor.a = a_fValue;
            SetColor(l_rTarget, l_oColor);
        }
    }
}
