// Stand-in for Unity's player loop: one call runs one frame of Start, Update, coroutines, Invoke, tweens and destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>The fixed length of a frame, in seconds.</summary>
        public const float step = 1f / 30f;
        const double epsilon = 1e-5;

        /// <summary>Raised once a frame, after coroutines and Invoke, with the step.</summary>
        public static event Action<float> tweenUpdate;

        static List<Action> later = new List<Action>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
        static bool inFrame;
        static string sceneToLoad;

        /// <summary>Raised by Restart, so that the services' stand-ins drop their connections.</summary>
        public static event Action restarted;

        /// <summary>What a fresh start of the player leaves (for tests that launch the game again in one process): no queued work, no connections, no quit asked.</summary>
        public static void Restart()
        {
            later.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear();
            Application.quitRequested = false;
            restarted?.Invoke();
        }

        /// <summary>Runs the action at the start of the next frame.</summary>
        public static void Later(Action action) { later.Add(action); }

        /// <summary>Runs one frame.</summary>
        public static void RunFrame()
        {
            Time.Advance(step);
            inFrame = true;
            var actions = later;
            later = new List<Action>();
            foreach (var a in actions) Guard(a);

            foreach (var mb in Behaviours())
                if (mb.live && !mb.started && !mb.destroyed) { mb.started = true; mb.Call("Start"); }
            foreach (var mb in Behaviours())
                if (mb.live && mb.started && !mb.destroyed) mb.Call("Update");

            StepCoroutines();
            foreach (var inv in invokes.Where(i => i.at <= Time.now + epsilon).ToArray())
            {
                invokes.Remove(inv);
                if (!inv.owner.destroyed) inv.owner.Call(inv.method);
            }
            var tweens = tweenUpdate;
            if (tweens != null) Guard(() => tweens(step));

            foreach (var d in destroys.Where(d => d.at <= Time.now + epsilon).ToArray())
            {
                destroys.Remove(d);
                Object.DestroyImmediate(d.target);
            }
            Input.EndFrame();
            inFrame = false;
            if (sceneToLoad != null)
            {
                var scene = sceneToLoad;
                sceneToLoad = null;
                LoadScene(scene);
            }
        }

        /// <summary>Sends OnApplicationPause(paused) to every behaviour on an active object, as the player does.</summary>
        public static void SendApplicationPause(bool paused)
        {
            foreach (var mb in Behaviours()) if (mb.awoken && !mb.destroyed) mb.Call("OnApplicationPause", paused);
        }

        static MonoBehaviour[] Behaviours()
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
        }

        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        internal static void DestroyLater(Object target, float t) { destroys.Add((target, Time.now + t)); }

        /// <summary>Loads the scene now, or at the end of the frame when asked during one.</summary>
        internal static void LoadScene(string scene)
        {
            if (inFrame) { sceneToLoad = scene; return; }
            foreach (var go in GameObject.all.ToArray())
                if (!go.destroyed && go.transform.parent == null) go.DestroyNow();
            destroys.Clear();
            Placeholders.BuildScene(scene);
        }

        // Coroutines

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var co = new Coroutine { owner = owner, method = method };
            co.stack.Push(routine);
            routines.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(MonoBehaviour owner, Coroutine co, string method)
        {
            foreach (var r in routines.ToArray())
            {
                if (r.owner != (object)owner || co != null && r != co || method != null && r.method != method) continue;
                r.done = true;
                routines.Remove(r);
            }
        }

        static void StepCoroutines()
        {
            foreach (var co in routines.ToArray())
            {
                if (co.done || co.frame == Time.frameCount) continue;
                if (Ready(co)) Advance(co);
            }
            routines.RemoveAll(c => c.done);
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds w: return Time.now + epsilon >= co.resumeAt;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case Coroutine other: return other.done;
                default: return true;
            }
        }

        /// <summary>Runs the coroutine up to its next yield; a nested IEnumerator runs at once inside it.</summary>
        static void Advance(Coroutine co)
        {
            co.frame = Time.frameCount;
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; routines.Remove(co); return; }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                co.wait = y;
                if (y is WaitForSeconds w) co.resumeAt = Time.now + w.seconds;
                return;
            }
        }

        /// <summary>Ends a coroutine; those that yielded it go on at once, as in Unity.</summary>
        static void Finish(Coroutine co)
        {
            co.done = true;
            foreach (var waiting in routines.ToArray())
                if (waiting.wait == co && !waiting.done) Advance(waiting);
        }

        // Invoke

        internal static void AddInvoke(MonoBehaviour owner, string method, float time) { invokes.Add((owner, method, Time.now + time)); }
        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }
    }
}
