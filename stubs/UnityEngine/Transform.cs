// Stand-in for Unity's Transform: a real hierarchy of local poses (position, rotation, scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [SerializeField] Vector3 m_LocalPosition = Vector3.zero;
        [SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        Transform m_oParent;
        readonly List<Transform> m_oChildren = new List<Transform>();

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return m_oParent is null ? m_LocalPosition : m_oParent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_oParent is null ? value : m_oParent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_oParent is null ? m_LocalRotation : m_oParent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_oParent is null ? value : Quaternion.Inverse(m_oParent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        /// <summary>
        /// This multiplies the local scales down the parent chain and ignores rotation. Unity's
        /// lossyScale comes from the world matrix, so a rotated parent with uneven scale gives
        /// different numbers.
        /// </summary>
        public Vector3 lossyScale => m_oParent is null ? m_LocalScale : Vector3.Scale(m_oParent.lossyScale, m_LocalScale);

        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var l_oLocal = Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
                return m_oParent is null ? l_oLocal : m_oParent.localToWorldMatrix * l_oLocal;
            }
        }
        public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 l_oInParent = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_oParent is null ? l_oInParent : m_oParent.TransformPoint(l_oInParent);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l_oInParent = m_oParent is null ? p : m_oParent.InverseTransformPoint(p);
            Vector3 l_oUnscaled = Quaternion.Inverse(m_LocalRotation) * (l_oInParent - m_LocalPosition);
            return new Vector3(l_oUnscaled.x / m_LocalScale.x, l_oUnscaled.y / m_LocalScale.y, l_oUnscaled.z / m_LocalScale.z);
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

        public Transform parent { get { return m_oParent; } set { SetParent(value, true); } }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 l_oPosition = position, l_oScale = lossyScale;
            Quaternion l_oRotation = rotation;
            m_oParent?.m_oChildren.Remove(this);
            m_oParent = p;
            p?.m_oChildren.Add(this);
            if (worldPositionStays)
            {
                position = l_oPosition;
                rotation = l_oRotation;
                Vector3 l_oParentScale = p is null ? Vector3.one : p.lossyScale;
                m_LocalScale = new Vector3(l_oScale.x / l_oParentScale.x, l_oScale.y / l_oParentScale.y, l_oScale.z / l_oParentScale.z);
            }
            Player.AwakeHierarchy(gameObject);
        }

        internal void Unlink() { m_oParent?.m_oChildren.Remove(this); m_oParent = null; }

        public int childCount => m_oChildren.Count;
        public Transform GetChild(int index) => m_oChildren[index];
        /// <summary>
        /// This iterates a copy of the child list taken at the start, so children reparented inside
        /// the loop are still visited. Unity walks the live list by index, where such changes shift
        /// or skip children.
        /// </summary>
        public IEnumerator GetEnumerator() => m_oChildren.ToArray().GetEnumerator();
    }
}
