// Stand-in for Unity's serializer: which fields are serialized, the empty values it gives them, and Instantiate's deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        /// <summary>
        /// Nesting is cut off after 7 levels here. Unity's serializer stops at a depth of 10.
        /// </summary>
        const int MaxDepth = 7;
        static readonly Dictionary<Type, FieldInfo[]> ms_oFields = new Dictionary<Type, FieldInfo[]>();

        static bool IsSerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
            && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");

        static bool IsElementType(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsSerializableClass(t)
            || (t.IsValueType && (t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false)));

        static Type ListElement(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        static bool IsSerializableType(Type t)
        {
            Type l_oElement = t.IsArray ? (t.GetArrayRank() == 1 ? t.GetElementType() : null) : ListElement(t);
            return l_oElement != null ? IsElementType(l_oElement) && !l_oElement.IsArray && ListElement(l_oElement) == null : IsElementType(t);
        }

        internal static FieldInfo[] Fields(Type t)
        {
            lock (ms_oFields)
            {
                if (ms_oFields.TryGetValue(t, out var l_oFields)) return l_oFields;
                var l_oList = new List<FieldInfo>();
                for (Type l_oType = t; l_oType != null && l_oType != typeof(Object) && l_oType != typeof(object); l_oType = l_oType.BaseType)
                    l_oList.AddRange(l_oType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && IsSerializableType(f.FieldType)));
                return ms_oFields[t] = l_oList.ToArray();
            }
        }

        static object NewEmpty(Type t)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            return New(t);
        }

        static object New(Type t) => t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);

        internal static void FillNulls(object o, int depth)
        {
            if (depth > MaxDepth) return;
            foreach (var l_oField in Fields(o.GetType()))
            {
                Type t = l_oField.FieldType;
                if (t.IsValueType || typeof(Object).IsAssignableFrom(t)) continue;
                object l_oValue = l_oField.GetValue(o);
                if (l_oValue == null && depth < MaxDepth) l_oField.SetValue(o, l_oValue = NewEmpty(t));
                if (l_oValue != null && IsSerializableClass(t)) FillNulls(l_oValue, depth + 1);
            }
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (var l_oField in Fields(from.GetType()))
                l_oField.SetValue(to, Copy(l_oField.GetValue(from), map, depth));
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out var l_oClone) ? l_oClone : o;
            if (depth >= MaxDepth) return null;
            if (v is Array a)
            {
                var l_oArray = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) l_oArray.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                return l_oArray;
            }
            var l_oCopy = New(v.GetType());
            if (v is IList l) foreach (var e in l) ((IList)l_oCopy).Add(Copy(e, map, depth + 1));
            else CopyFields(v, l_oCopy, map, depth + 1);
            return l_oCopy;
        }

        internal static Object Instantiate(Object original)
        {
            GameObject l_oRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (l_oRoot is null)
            {
                // An object that is neither a GameObject nor a Component is copied member by
                // member here, so its reference fields stay shared with the original. Unity copies
                // such an object's serialized data instead.
                var l_oShallow = (Object)original.MemberwiseCloneObject();
                l_oShallow.name = original.name + "(Clone)";
                return l_oShallow;
            }
            var l_oMap = new Dictionary<Object, Object>();
            var l_oPairs = new List<(Component, Component)>();
            Player.ms_iSuspendAwake++;
            try
            {
                GameObject l_oRootClone = CloneHierarchy(l_oRoot.transform, null, l_oMap, l_oPairs).gameObject;
                l_oRootClone.name = l_oRoot.name + "(Clone)";
                foreach (var (l_oFrom, l_oTo) in l_oPairs) CopyFields(l_oFrom, l_oTo, l_oMap, 0);
                l_oRootClone.transform.localPosition = l_oRoot.transform.position;
                l_oRootClone.transform.localRotation = l_oRoot.transform.rotation;
            }
            finally { Player.ms_iSuspendAwake--; }
            Player.AwakeAll(l_oPairs.Select(p => p.Item2), false);
            return l_oMap[original];
        }

        static Transform CloneHierarchy(Transform source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject l_oSource = source.gameObject, l_oClone = new GameObject(l_oSource.name);
            map[l_oSource] = l_oClone;
            if (!l_oSource.activeSelf) l_oClone.SetActive(false);
            l_oClone.transform.SetParent(parent, false);
            foreach (var l_oComponent in l_oSource.m_oComponents)
            {
                var l_oCopy = l_oComponent is Transform ? l_oClone.transform : l_oClone.Create(l_oComponent.GetType());
                map[l_oComponent] = l_oCopy;
                pairs.Add((l_oComponent, l_oCopy));
            }
            foreach (Transform l_oChild in source) CloneHierarchy(l_oChild, l_oClone.transform, map, pairs);
            return l_oClone.transform;
        }
    }
}
