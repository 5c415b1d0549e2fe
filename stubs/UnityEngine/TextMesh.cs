// Stand-in for Unity's TextMesh (and TextAnchor): a 3D text's string, anchor, colour and sizes.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class TextMesh : Component
    {
        [SerializeField] string m_Text = "";
        [SerializeField] TextAnchor m_Anchor = TextAnchor.UpperLeft;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] float m_CharacterSize = 1f;
        [SerializeField] int m_FontSize;
        [SerializeField] float m_LineSpacing = 1f;

        public string text { get { return m_Text; } set { m_Text = value; } }
        public TextAnchor anchor { get { return m_Anchor; } set { m_Anchor = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
        public float characterSize { get { return m_CharacterSize; } set { m_CharacterSize = value; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public float lineSpacing { get { return m_LineSpacing; } set { m_LineSpacing = value; } }
    }
}
