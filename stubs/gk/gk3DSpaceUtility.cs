// Replacement for the gk framework's gk3DSpaceUtility, written from this project's callers: per-axis access to a Vector3.
using UnityEngine;

public static class gk3DSpaceUtility
{
    public static float GetAxisValue(Vector3 a_f3Vector, E3DSpaceAxis a_eAxis)
    {
        return a_eAxis == E3DSpaceAxis.X ? a_f3Vector.x : a_eAxis == E3DSpaceAxis.Y ? a_f3Vector.y : a_f3Vector.z;
    }
}
