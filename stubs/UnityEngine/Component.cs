// Stand-in for Unity's Component and Behaviour: a part of a game object, enabled or not.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

        /// <summary>Called when the object becomes active in the hierarchy (or the component is added to one).</summary>
        internal virtual void Activated() { }
        /// <summary>Called when the object stops being active in the hierarchy.</summary>
        internal virtual void Deactivated() { }
        /// <summary>Called once when the component is destroyed.</summary>
        internal virtual void Destroyed() { }

        internal void DestroyNow()
        {
            if (destroyed || this is Transform) return;
            Destroyed();
            destroyed = true;
            go.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (go != null && go.activeInHierarchy) EnabledChanged(value);
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && go.activeInHierarchy; } }

        internal virtual void EnabledChanged(bool on) { }
    }
}
