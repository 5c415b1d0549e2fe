// Stand-in for Unity's Camera: a perspective projection looking along its transform's +Z.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] float m_FieldOfView = 60f;
        /// <summary>
        /// This stays at 16:9 unless it is set, while Unity derives a camera's default aspect from
        /// the screen or render target size.
        /// </summary>
        [SerializeField] float m_Aspect = 16f / 9f;
        [SerializeField] float m_NearClipPlane = 0.3f;
        [SerializeField] float m_FarClipPlane = 1000f;

        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
        public float aspect { get { return m_Aspect; } set { m_Aspect = value; } }
        public float nearClipPlane { get { return m_NearClipPlane; } set { m_NearClipPlane = value; } }
        public float farClipPlane { get { return m_FarClipPlane; } set { m_FarClipPlane = value; } }

        float HalfHeight => (float)Math.Tan(m_FieldOfView * Math.PI / 360.0);

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 l_oLocal = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float l_fHeight = l_oLocal.z * HalfHeight;
            return new Vector3(0.5f + 0.5f * l_oLocal.x / (l_fHeight * m_Aspect), 0.5f + 0.5f * l_oLocal.y / l_fHeight, l_oLocal.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float l_fHeight = position.z * HalfHeight;
            var l_oLocal = new Vector3((2f * position.x - 1f) * l_fHeight * m_Aspect, (2f * position.y - 1f) * l_fHeight, position.z);
            return transform.position + transform.rotation * l_oLocal;
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 l_oOrigin = ViewportToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane));
            return new Ray(l_oOrigin, (l_oOrigin - transform.position).normalized);
        }
    }
}
