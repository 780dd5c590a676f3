// Stand-in for Unity's MonoBehaviour: messages found by name, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, live;

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The method of that name and parameter count, public or private, on the most derived type.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameters && !m.ContainsGenericParameters) { found = m; break; }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a message method by name if the behaviour has one; an exception is logged, as Unity does.</summary>
        internal object Call(string name, params object[] args)
        {
            var m = FindMethod(GetType(), name, args.Length);
            if (m == null) return null;
            try
            {
                var result = m.Invoke(this, args);
                // Only a Start or OnApplicationPause that returns an IEnumerator is run as a
                // coroutine here, whereas Unity also runs collision and trigger messages written
                // as coroutines.
                if (result is IEnumerator routine && (name == "Start" || name == "OnApplicationPause")) StartCoroutine(routine);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal override void Activated()
        {
            if (!awoken) { awoken = true; Call("Awake"); }
            if (enabled && !live && !destroyed && go.activeInHierarchy) { live = true; Call("OnEnable"); }
        }

        internal override void Deactivated()
        {
            if (live) { live = false; Call("OnDisable"); }
            StopAllCoroutines();
        }

        internal override void EnabledChanged(bool on)
        {
            if (on) Activated();
            else if (live) { live = false; Call("OnDisable"); }
        }

        internal override void Destroyed()
        {
            if (live) { live = false; Call("OnDisable"); }
            if (awoken) Call("OnDestroy");
            StopAllCoroutines();
            PlayerLoop.CancelInvokes(this, null);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return PlayerLoop.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var m = FindMethod(GetType(), methodName, 0);
            if (m == null || !go.activeInHierarchy) return null;
            return PlayerLoop.Start(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) PlayerLoop.Stop(this, routine, null); }
        public void StopCoroutine(string methodName) { PlayerLoop.Stop(this, null, methodName); }
        public void StopAllCoroutines() { PlayerLoop.Stop(this, null, null); }

        public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time); }
        public void CancelInvoke(string methodName) { PlayerLoop.CancelInvokes(this, methodName); }
    }
}
