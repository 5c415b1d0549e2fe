// Replacement for the gk framework's gkButton, written from this project's callers: Press raises onDown, Release raises onClick.
using System;
using UnityEngine;

public class gkButton : MonoBehaviour
{
    public Action onClick;
    public Action onDown;

    public void Press()
    {
        if (isActiveAndEnabled && onDown != null) onDown();
    }

    public void Release()
    {
        if (isActiveAndEnabled && onClick != null) onClick();
    }
}
