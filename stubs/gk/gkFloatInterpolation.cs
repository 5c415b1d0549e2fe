// Replacement for the gk framework's gkFloatInterpolation, written from this project's callers: a value eased between two ends by the frame loop.
using System;
using UnityEngine;

public class gkFloatInterpolation : MonoBehaviour
{
    float m_fFrom, m_fTo = 1f, m_fDuration, m_fProgress;
    Func<float, float, float, float, float> m_oEase = gkInterpolate.Ease(gkInterpolate.EaseType.Linear);
    int m_iDirection;
    Action m_oOnEnd;
    // Set by CreateTransition: playing activates the host GameObject, and a reverse play that ends deactivates it.
    protected bool m_bManageActivation;

    public float Value { get { return m_oEase(m_fFrom, m_fTo - m_fFrom, m_fProgress, 1f); } }
    public bool IsPlaying { get { return m_iDirection != 0; } }

    public void InitializeTransition(float a_fCurrent, float a_fFrom, float a_fTo, float a_fDuration, gkInterpolate.EaseType a_eEaseType)
    {
        m_fFrom = a_fFrom;
        m_fTo = a_fTo;
        m_fDuration = a_fDuration;
        m_oEase = gkInterpolate.Ease(a_eEaseType);
        m_fProgress = a_fTo != a_fFrom ? Mathf.Clamp01((a_fCurrent - a_fFrom) / (a_fTo - a_fFrom)) : 0f;
        m_iDirection = 0;
        m_oOnEnd = null;
        ApplyValue(a_fCurrent);
    }

    public void PlayTransition(Action a_oOnEnd = null)
    {
        Play(1, a_oOnEnd);
    }

    public void PlayTransitionInReverse(Action a_oOnEnd = null)
    {
        Play(-1, a_oOnEnd);
    }

    void Play(int a_iDirection, Action a_oOnEnd)
    {
        m_iDirection = a_iDirection;
        m_oOnEnd = a_oOnEnd;
        if (m_bManageActivation) gameObject.SetActive(true);
        OnPlay();
    }

    void Update()
    {
        if (m_iDirection == 0) return;
        m_fProgress = m_fDuration > 0f ? Mathf.Clamp01(m_fProgress + m_iDirection * Time.deltaTime / m_fDuration) : (m_iDirection > 0 ? 1f : 0f);
        ApplyValue(Value);
        if (m_fProgress != (m_iDirection > 0 ? 1f : 0f)) return;
        bool l_bReverse = m_iDirection < 0;
        Action l_oOnEnd = m_oOnEnd;
        m_iDirection = 0;
        m_oOnEnd = null;
        if (m_bManageActivation && l_bReverse) gameObject.SetActive(false);
        if (l_oOnEnd != null) l_oOnEnd();
    }

    protected virtual void OnPlay() { }

    protected virtual void ApplyValue(float a_fValue) { }
}
