// Stand-in for Unity's Component: a part of a GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        static int ms_iNextOrder;
        internal readonly int m_iOrder = ms_iNextOrder++;
        internal GameObject m_oGameObject;
        internal bool m_bAwoken;

        public GameObject gameObject => m_oGameObject;
        public Transform transform => m_oGameObject.transform;
        public Animation animation => GetComponent<Animation>();
        public override string name { get { return m_oGameObject.name; } set { m_oGameObject.name = value; } }

        public T GetComponent<T>() where T : class => m_oGameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_oGameObject.GetComponent(type);
        public T[] GetComponents<T>() where T : class => m_oGameObject.GetComponents<T>();
    }
}
