// Replacement for the gk framework's gkTransformUtility, written from this project's callers.
using UnityEngine;

public static class gkTransformUtility
{
    public static void DetachChildrenFromParentToGreatParent(Transform a_rParent)
    {
        foreach (Transform l_rChild in a_rParent) l_rChild.parent = a_rParent.parent;
    }
}
