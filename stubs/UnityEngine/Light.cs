// Stand-in for Unity's Light: holds its range, intensity and colour.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        [SerializeField] float m_Range = 10f;
        [SerializeField] float m_Intensity = 1f;
        [SerializeField] Color m_Color = Color.white;

        public float range { get { return m_Range; } set { m_Range = value; } }
        public float intensity { get { return m_Intensity; } set { m_Intensity = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }
}
