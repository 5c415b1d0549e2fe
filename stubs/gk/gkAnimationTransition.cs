// Replacement for the gk framework's gkAnimationTransition, written from this project's callers: plays an Animation's clip forward or backward over a duration.
using UnityEngine;

public class gkAnimationTransition : gkFloatInterpolation
{
    Animation m_rAnimation;

    public static gkAnimationTransition CreateTransition(GameObject a_rGameObject)
    {
        return a_rGameObject.AddComponent<gkAnimationTransition>();
    }

    public void InitializeTransition(float a_fCurrentNormalizedTime, float a_fDuration, Animation a_rAnimation)
    {
        m_rAnimation = a_rAnimation;
        InitializeTransition(a_fCurrentNormalizedTime, 0f, 1f, a_fDuration, gkInterpolate.EaseType.Linear);
    }

    AnimationState State { get { return m_rAnimation != null && m_rAnimation.clip != null ? m_rAnimation[m_rAnimation.clip.name] : null; } }

    protected override void OnPlay()
    {
        if (m_rAnimation != null) m_rAnimation.Play();
        ApplyValue(Value);
    }

    // The clip time follows the interpolated value; speed 0 keeps the frame loop from moving it on its own.
    protected override void ApplyValue(float a_fValue)
    {
        AnimationState l_rState = State;
        if (l_rState == null) return;
        l_rState.speed = 0f;
        l_rState.normalizedTime = a_fValue;
    }
}
