// Replacement for the gk framework's gkComponentUtility, written from this project's callers: builds a child GameObject holding a new component.
using UnityEngine;

public static class gkComponentUtility
{
    public static T Build<T>(GameObject a_rParent) where T : Component
    {
        return Build<T>(a_rParent.transform);
    }

    public static T Build<T>(Transform a_rParent) where T : Component
    {
        var l_oGameObject = new GameObject(typeof(T).Name);
        Transform l_rTransform = l_oGameObject.transform;
        l_rTransform.parent = a_rParent;
        l_rTransform.localPosition = Vector3.zero;
        l_rTransform.localRotation = Quaternion.identity;
        l_rTransform.localScale = Vector3.one;
        return typeof(T) == typeof(Transform) ? l_rTransform as T : l_oGameObject.AddComponent<T>();
    }
}
