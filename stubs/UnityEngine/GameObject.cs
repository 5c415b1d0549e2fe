// Stand-in for Unity's GameObject: a named, activable holder of components, always with a Transform.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_oComponents = new List<Component>();
        bool m_bActiveSelf = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Player.ms_oGameObjects.Add(this);
            transform = (Transform)Create(typeof(Transform));
        }

        public Transform transform { get; }
        public bool activeSelf => m_bActiveSelf;
        public bool activeInHierarchy => m_bActiveSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            m_bActiveSelf = value;
            if (value) Player.AwakeHierarchy(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var l_oComponent = Create(type);
            Player.TryAwake(l_oComponent);
            return l_oComponent;
        }

        internal Component Create(Type type)
        {
            var l_oComponent = (Component)Activator.CreateInstance(type, true);
            l_oComponent.m_oGameObject = this;
            Serialization.FillNulls(l_oComponent, 0);
            m_oComponents.Add(l_oComponent);
            Player.ms_oComponents.Add(l_oComponent);
            return l_oComponent;
        }

        public T GetComponent<T>() where T : class => m_oComponents.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => m_oComponents.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() where T : class => m_oComponents.OfType<T>().ToArray();

        /// <summary>
        /// This matches the whole name only and returns the first active match, while Unity's Find
        /// also accepts a path whose parts are joined by '/'.
        /// </summary>
        public static GameObject Find(string name) => Player.ms_oGameObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }
}
