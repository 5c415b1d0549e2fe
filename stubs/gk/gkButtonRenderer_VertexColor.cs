// Replacement for the gk framework's gkButtonRenderer_VertexColor, written from this project's callers: while enabled, keeps the button's normal colour.
using UnityEngine;

public class gkButtonRenderer_VertexColor : MonoBehaviour
{
    public gkVertexColor buttonVertexColor;
    public Color normalColor = Color.white;

    void Update()
    {
        if (buttonVertexColor != null) buttonVertexColor.VertexColor = normalColor;
    }
}
