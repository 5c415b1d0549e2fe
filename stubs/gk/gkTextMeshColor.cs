// Replacement for the gk framework's gkTextMeshColor, written from this project's callers: colour and text of the TextMesh beside it.
using UnityEngine;

public class gkTextMeshColor : MonoBehaviour
{
    public TextMesh TextMesh { get { return GetComponent<TextMesh>(); } }

    public Color color
    {
        get { return TextMesh.color; }
        set { TextMesh.color = value; }
    }

    public void SetText(string a_oText)
    {
        TextMesh.text = a_oText;
    }
}
