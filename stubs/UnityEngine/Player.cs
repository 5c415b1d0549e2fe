// Stand-in for Unity's player loop: scenes, Awake/Start/Update/LateUpdate, Invoke, animations, Destroy queue, level loading.
// An object whose destroy is pending is never started, as one destroyed in its Awake never starts in Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        public static float FixedStep = 1f / 30f;
        public static Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();

        static readonly Dictionary<int, Action> ms_oScenes = new Dictionary<int, Action>();
        internal static readonly List<GameObject> ms_oGameObjects = new List<GameObject>();
        internal static readonly List<Component> ms_oComponents = new List<Component>();
        internal static int ms_iSuspendAwake;
        static readonly List<Object> ms_oDestroyQueue = new List<Object>();
        static readonly List<(MonoBehaviour behaviour, string method, float time)> ms_oInvokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> ms_oMessages = new Dictionary<(Type, string), MethodInfo>();
        internal static int? ms_iLevelToLoad;

        public static IEnumerable<GameObject> AllGameObjects => ms_oGameObjects.ToArray();

        public static void RegisterScene(int index, Action build) => ms_oScenes[index] = build;

        public static void LoadScene(int index)
        {
            // Every root object is destroyed, and nothing survives the load as Unity's
            // DontDestroyOnLoad would allow.
            foreach (var l_oGameObject in ms_oGameObjects.Where(g => g.transform.parent is null).ToArray()) DestroyNow(l_oGameObject);
            ms_oDestroyQueue.Clear();
            Application.loadedLevel = index;
            ms_iSuspendAwake++;
            try { ms_oScenes[index](); }
            finally { ms_iSuspendAwake--; }
            AwakeAll(ms_oComponents.ToArray(), true);
        }

        public static void Run(float seconds)
        {
            int l_iSteps = (int)Math.Ceiling(seconds / FixedStep - 1e-3);
            for (int i = 0; i < l_iSteps; i++) Step(FixedStep);
        }

        /// <summary>
        /// A frame here runs only Start, Update, the due Invokes, animation time, LateUpdate, the
        /// destroy queue and a pending level load; Unity's frame also sends FixedUpdate and
        /// OnEnable and resumes coroutines, and this stub drives none of those.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var l_oComponents = Sorted(ms_oComponents.ToArray()).ToArray();
            foreach (var l_oBehaviour in l_oComponents.OfType<MonoBehaviour>())
                if (!l_oBehaviour.m_bStarted && l_oBehaviour.m_bAwoken && Runs(l_oBehaviour)
                    && !ms_oDestroyQueue.Contains(l_oBehaviour) && !ms_oDestroyQueue.Contains(l_oBehaviour.gameObject))
                {
                    l_oBehaviour.m_bStarted = true;
                    Send(l_oBehaviour, "Start");
                }
            SendToStarted(l_oComponents, "Update");
            foreach (var l_oInvoke in ms_oInvokes.Where(i => i.time <= Time.time + 1e-4f).OrderBy(i => i.time).ToArray())
                if (ms_oInvokes.Remove(l_oInvoke)) Send(l_oInvoke.behaviour, l_oInvoke.method);
            foreach (var l_oAnimation in l_oComponents.OfType<Animation>()) if (Runs(l_oAnimation)) l_oAnimation.Advance(deltaTime);
            SendToStarted(l_oComponents, "LateUpdate");
            while (ms_oDestroyQueue.Count > 0)
            {
                var l_oObject = ms_oDestroyQueue[0];
                ms_oDestroyQueue.RemoveAt(0);
                DestroyNow(l_oObject);
            }
            if (ms_iLevelToLoad is int l_iLevel)
            {
                ms_iLevelToLoad = null;
                LoadScene(l_iLevel);
            }
        }

        static bool Runs(Behaviour b) => !b.m_bDestroyed && b.isActiveAndEnabled;

        static void SendToStarted(Component[] components, string message)
        {
            foreach (var l_oBehaviour in components.OfType<MonoBehaviour>())
                if (l_oBehaviour.m_bStarted && Runs(l_oBehaviour)) Send(l_oBehaviour, message);
        }

        static IEnumerable<Component> Sorted(IEnumerable<Component> components) =>
            components.OrderBy(c => ExecutionOrder.TryGetValue(c.GetType(), out int l_iOrder) ? l_iOrder : 0);

        internal static void TryAwake(Component component)
        {
            if (ms_iSuspendAwake > 0 || component.m_bAwoken || component.m_bDestroyed || !component.gameObject.activeInHierarchy) return;
            component.m_bAwoken = true;
            if (component is MonoBehaviour) Send(component, "Awake");
        }

        internal static void AwakeAll(IEnumerable<Component> components, bool sort)
        {
            foreach (var l_oComponent in (sort ? Sorted(components) : components).ToArray()) TryAwake(l_oComponent);
        }

        internal static void AwakeHierarchy(GameObject root)
        {
            if (ms_iSuspendAwake == 0 && root.activeInHierarchy) AwakeAll(Hierarchy(root).SelectMany(g => g.m_oComponents), false);
        }

        static IEnumerable<GameObject> Hierarchy(GameObject root) =>
            new[] { root }.Concat(root.transform.Cast<Transform>().SelectMany(t => Hierarchy(t.gameObject)));

        internal static void Send(Component target, string message)
        {
            MethodInfo l_oMethod;
            lock (ms_oMessages)
            {
                var l_oKey = (target.GetType(), message);
                if (!ms_oMessages.TryGetValue(l_oKey, out l_oMethod))
                {
                    for (Type t = target.GetType(); l_oMethod == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                        l_oMethod = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    ms_oMessages[l_oKey] = l_oMethod;
                }
            }
            // A Start declared to return IEnumerator only builds its iterator here, so its body
            // never runs, whereas Unity runs such a Start as a coroutine.
            try { l_oMethod?.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }

        internal static void AddInvoke(MonoBehaviour behaviour, string method, float time) => ms_oInvokes.Add((behaviour, method, Time.time + time));
        internal static void CancelInvokes(MonoBehaviour behaviour, string method) =>
            ms_oInvokes.RemoveAll(i => ReferenceEquals(i.behaviour, behaviour) && (method == null || i.method == method));

        internal static void QueueDestroy(Object o) => ms_oDestroyQueue.Add(o);

        internal static void DestroyNow(Object o)
        {
            if (o.m_bDestroyed) return;
            if (o is GameObject l_oGameObject)
            {
                var l_oObjects = Hierarchy(l_oGameObject).ToArray();
                foreach (var l_oComponent in l_oObjects.SelectMany(g => g.m_oComponents).ToArray()) DestroyComponent(l_oComponent);
                l_oGameObject.transform.Unlink();
                foreach (var l_oObject in l_oObjects)
                {
                    l_oObject.m_bDestroyed = true;
                    ms_oGameObjects.Remove(l_oObject);
                }
            }
            else if (o is Transform) Debug.LogError("Destroying a Transform is not allowed: destroy its GameObject.");
            else if (o is Component l_oComponent)
            {
                DestroyComponent(l_oComponent);
                l_oComponent.gameObject.m_oComponents.Remove(l_oComponent);
            }
            else o.m_bDestroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_bDestroyed) return;
            var l_oBehaviour = c as MonoBehaviour;
            // OnDisable is not sent before OnDestroy here, though Unity sends it to an enabled
            // behaviour on an active object that is being destroyed.
            if (l_oBehaviour != null && c.m_bAwoken) Send(c, "OnDestroy");
            c.m_bDestroyed = true;
            ms_oComponents.Remove(c);
            if (l_oBehaviour != null) CancelInvokes(l_oBehaviour, null);
        }
    }
}
