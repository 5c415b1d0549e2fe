// Replacement for the gk framework's gkInterpolate, written from this project's callers: ease functions (start, change, t, duration).
using System;

public static class gkInterpolate
{
    public enum EaseType { Linear, EaseInQuad, EaseOutQuad, EaseInOutQuad }

    public static Func<float, float, float, float, float> Ease(EaseType a_eEaseType)
    {
        switch (a_eEaseType)
        {
            case EaseType.EaseInQuad: return (b, c, t, d) => { t /= d; return c * t * t + b; };
            case EaseType.EaseOutQuad: return (b, c, t, d) => { t /= d; return -c * t * (t - 2f) + b; };
            case EaseType.EaseInOutQuad: return (b, c, t, d) => { t /= d * 0.5f; return t < 1f ? c * 0.5f * t * t + b : -c * 0.5f * ((t - 1f) * (t - 3f) - 1f) + b; };
            default: return (b, c, t, d) => c * t / d + b;
        }
    }
}
