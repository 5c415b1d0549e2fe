// Replacement for the gk framework's gk2DSpaceUtility, written from this project's callers: per-axis access to a Vector2.
using UnityEngine;

public static class gk2DSpaceUtility
{
    public static Vector2 SelectAxisValue(Vector2 a_f2Vector, E2DSpaceAxis a_eAxis)
    {
        Vector2 l_f2Result = Vector2.zero;
        SetAxisValue(ref l_f2Result, a_eAxis, GetAxisValue(a_f2Vector, a_eAxis));
        return l_f2Result;
    }

    public static float GetAxisValue(Vector2 a_f2Vector, E2DSpaceAxis a_eAxis)
    {
        return a_eAxis == E2DSpaceAxis.X ? a_f2Vector.x : a_f2Vector.y;
    }

    public static void SetAxisValue(ref Vector2 a_f2Vector, E2DSpaceAxis a_eAxis, float a_fValue)
    {
        if (a_eAxis == E2DSpaceAxis.X) a_f2Vector.x = a_fValue;
        else a_f2Vector.y = a_fValue;
    }
}
