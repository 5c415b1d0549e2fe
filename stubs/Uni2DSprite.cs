// Stand-in for the Uni2D plugin's Uni2DSprite, written from this project's callers: a sprite with a vertex colour that fades drive.
using UnityEngine;

public class Uni2DSprite : MonoBehaviour
{
    [SerializeField] Color m_oVertexColor = Color.white;

    public Color VertexColor { get { return m_oVertexColor; } set { m_oVertexColor = value; } }
}
