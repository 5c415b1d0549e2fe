// Stand-in for Unity's Ray: an origin and a normalized direction.
namespace UnityEngine
{
    public struct Ray
    {
        Vector3 m_oDirection;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; m_oDirection = direction.normalized; }

        public Vector3 origin { get; set; }
        public Vector3 direction { get { return m_oDirection; } set { m_oDirection = value.normalized; } }

        public Vector3 GetPoint(float distance) => origin + m_oDirection * distance;
        public override string ToString() => "Origin: " + origin + ", Dir: " + m_oDirection;
    }
}
