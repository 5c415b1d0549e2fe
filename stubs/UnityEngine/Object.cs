// Stand-in for Unity's Object: a name, null once destroyed, Destroy at the end of the frame, Instantiate.
namespace UnityEngine
{
    public class Object
    {
        string m_sName = "";
        internal bool m_bDestroyed;

        /// <summary>
        /// The name stays readable after a destroy here, while Unity throws when the name of a
        /// destroyed object is read.
        /// </summary>
        public virtual string name { get { return m_sName; } set { m_sName = value; } }

        static bool IsNull(Object o) => o is null || o.m_bDestroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && m_bDestroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        internal object MemberwiseCloneObject() => MemberwiseClone();

        public static void Destroy(Object o) { if (!IsNull(o)) Player.QueueDestroy(o); }
        public static void DestroyImmediate(Object o) { if (!IsNull(o)) Player.DestroyNow(o); }
        public static Object Instantiate(Object original) => Serialization.Instantiate(original);
    }
}
