// Replacement for the gk framework's gkTextMeshSize, written from this project's callers: the size of a TextMesh's text in its local units.
using System.Linq;
using UnityEngine;

public static class gkTextMeshSize
{
    // A glyph is taken as 0.5 x characterSize wide and a line as characterSize x lineSpacing high.
    const float mc_fGlyphWidthRatio = 0.5f;

    public static Vector2 GetTextMeshSize(TextMesh a_rTextMesh)
    {
        string[] l_oLines = (a_rTextMesh.text ?? "").Split('\n');
        float l_fSize = a_rTextMesh.characterSize;
        return new Vector2(l_oLines.Max(l => l.Length) * l_fSize * mc_fGlyphWidthRatio, l_oLines.Length * l_fSize * a_rTextMesh.lineSpacing);
    }

    public static Vector2 GetTextMeshSize(Component a_rComponent)
    {
        return GetTextMeshSize(a_rComponent.GetComponent<TextMesh>());
    }
}
