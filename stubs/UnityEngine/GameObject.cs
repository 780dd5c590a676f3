// Stand-in for Unity's GameObject: components, active flags, tag, layer and scene lookups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        /// <summary>Every live scene object, in creation order (prefab assets are not in it).</summary>
        internal static readonly List<GameObject> all = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, placeholder;
        bool active = true;
        Transform myTransform;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, where a new Unity GameObject gets a plain
            // Transform.
            myTransform = new RectTransform();
            myTransform.go = this;
            components.Add(myTransform);
            all.Add(this);
        }

        public Transform transform { get { return myTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && !isAsset && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Sets the flag with no lifecycle call (the scene loader calls Awake afterwards).</summary>
        internal bool activeSelfQuietly { set { active = value; } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Propagate(this, !was);
        }

        /// <summary>Runs Awake/OnEnable or OnDisable down a hierarchy whose activeInHierarchy changed.</summary>
        internal static void Propagate(GameObject go, bool on)
        {
            foreach (var c in go.components.ToArray())
                if (!c.destroyed) { if (on) c.Activated(); else c.Deactivated(); }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.active) Propagate(child.gameObject, on);
        }

        /// <summary>Turns this object and its children into prefab assets: off the scene, no lifecycle.</summary>
        internal void MakeAsset()
        {
            isAsset = true;
            all.Remove(this);
            foreach (var child in transform.children) child.gameObject.MakeAsset();
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            // With placeholder set, a missing component goes to Placeholders.Answer instead of
            // giving null as in Unity.
            return placeholder ? Placeholders.Answer(this, type) : null;
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        public Component GetComponentInChildren(Type type)
        {
            var found = Find(this, type, false);
            if (found.Count > 0) return found[0];
            return placeholder ? Placeholders.Answer(this, type) : null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Find(this, typeof(T), includeInactive).Cast<T>().ToArray(); }

        static List<Component> Find(GameObject go, Type type, bool includeInactive)
        {
            var found = new List<Component>();
            Collect(go, type, includeInactive, found, true);
            return found;
        }
        // The search starts at go whether or not go itself is shown; below it, hidden objects are skipped.
        static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found, bool root = false)
        {
            if (!includeInactive && !root && !go.activeSelf && !go.isAsset) return;
            foreach (var c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
            foreach (var child in go.transform.children) Collect(child.gameObject, type, includeInactive, found);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = AddRaw(type);
            if (placeholder) Placeholders.Fill(c);
            if (activeInHierarchy) c.Activated();
            return c;
        }

        /// <summary>Adds a component with no lifecycle call and no placeholder filling.</summary>
        internal Component AddRaw(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name)
        {
            // Matches the name only; Unity's Find also takes a path such as Parent/Child.
            return all.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws.
            return all.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.tag == tag);
        }


        internal void DestroyNow()
        {
            if (destroyed) return;
            foreach (var child in transform.children.ToArray()) child.gameObject.DestroyNow();
            foreach (var c in components.ToArray()) c.DestroyNow();
            if (transform.parent != null) transform.parent.children.Remove(transform);
            transform.destroyed = true;
            destroyed = true;
            all.Remove(this);
        }
    }
}
