// Stand-in for Unity's Instantiate: copies a whole hierarchy with its components and points references inside it at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? (original as Component)?.gameObject;
            // An object outside the scene is copied shallowly and keeps its name, whereas Unity's
            // Instantiate copies its serialized data and adds (Clone) to the name.
            if (source == null) return (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = Tree(source, map);
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            else if (source.transform.parent != null)
            {
                copy.transform.position = source.transform.position;
                copy.transform.rotation = source.transform.rotation;
            }
            copy.SetActive(source.activeSelf);
            return (Object)map[original];
        }

        /// <summary>Makes the objects and components of the copy, with no lifecycle yet; the root starts inactive.</summary>
        static GameObject Tree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, placeholder = source.placeholder };
            copy.SetActive(map.Count > 0 && source.activeSelf);
            map[source] = copy;
            foreach (var c in source.components) map[c] = copy.AddRaw(c.GetType());
            foreach (var child in source.transform.children)
            {
                var childCopy = Tree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        /// <summary>Copies the serialized fields: every field of an engine component, public and [SerializeField] fields of a script.</summary>
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (var f in t.GetFields(Fields))
                {
                    if (NotKept(f) || f.IsInitOnly && !engine) continue;
                    if (!engine && !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !engine && !Serialized(f.FieldType)) continue;
                    if (f.IsInitOnly) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        /// <summary>Whether the field is marked [NonSerialized].</summary>
        internal static bool NotKept(FieldInfo f) { return f.IsDefined(typeof(NonSerializedAttribute), false); }

        /// <summary>Whether Unity would keep a field of this type in a prefab.</summary>
        internal static bool Serialized(Type t)
        {
            if (t.IsArray) return Serialized(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.Namespace != null && t.Namespace.StartsWith("UnityEngine")) return !typeof(Delegate).IsAssignableFrom(t);
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(Remap(item, map));
                    return copy;
                // Every listener is dropped because the copy gets a fresh event, whereas Unity
                // keeps the persistent listeners set in the inspector and drops only those added
                // by AddListener.
                case Events.UnityEventBase e: return Activator.CreateInstance(e.GetType());
                case string _: return value;
            }
            if (value.GetType().IsValueType) return value;
            // Other reference objects are shallow copies, so nested objects stay shared with the
            // original, unlike Unity, which copies a serializable class's fields deeply.
            return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
        }
    }
}
