using System;
using UnityEngine;

/// <summary>
/// A slider whose knob position is kept normalised in 0..1; callers map it onto their own range.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/UI/Slider")]
public class Slider : MonoBehaviour
{
    #region Public members
    public Action onSliderChange;

    /// <summary>
    /// The knob position in 0..1. Setting it moves the knob as a drag does and raises
    /// onSliderChange.
    /// </summary>
    public float SliderValue
    {
        get { return m_fSliderValue; }
        set
        {
            m_fSliderValue = Mathf.Clamp01(value);
            NotifySliderChange();
        }
    }

    /// <summary>
    /// Places the knob at a_fValue within [a_fMin, a_fMax], clamped. With a_bEcho, onSliderChange is
    /// raised when the knob actually moved.
    /// </summary>
    public void SetSliderValue(float a_fValue, float a_fMin, float a_fMax, bool a_bEcho)
    {
        float fSliderValue = a_fMax > a_fMin ? Mathf.Clamp01((a_fValue - a_fMin) / (a_fMax - a_fMin)) : 0.0f;
        bool bMoved = fSliderValue != m_fSliderValue;
        m_fSliderValue = fSliderValue;

        if (a_bEcho && bMoved)
            NotifySliderChange();
    }

    /// <summary>
    /// Example: a knob at 0.5 on [10, 30] gives 20.
    /// </summary>
    public float GetSliderValue(float a_fMin, float a_fMax)
    {
        return a_fMin + (a_fMax - a_fMin) * m_fSliderValue;
    }
    #endregion

    #region Private methods
    void NotifySliderChange()
    {
        if (onSliderChange != null)
            onSliderChange();
    }
    #endregion

    #region Private variables
    float m_fSliderValue;
    #endregion
}
