// Stand-in for DOTween's core: tweens, sequences (timelines of tweens and callbacks) and the DOTween manager, driven by the frame loop.
using System;
using System.Collections.Generic;

namespace DG.Tweening.Plugins.Options { static class Imported { } }

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InCubic, OutQuint, InExpo, InOutSine, OutElastic, OutSine, OutQuart, InBack, OutBack, InOutBack }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, LocalAxisAdd }

    /// <summary>A tween or sequence. Times given to Render exclude the delay and span all loops.</summary>
    public abstract class Tween
    {
        internal object target;
        internal Sequence parent;
        internal double elapsed;
        internal float delay, amplitude = float.NaN, period;
        internal int loops = 1, generation;
        internal LoopType loopType;
        internal Ease ease;
        internal bool started, playing = true, killed, complete, autoKill = true;
        internal TweenCallback onComplete;

        internal Tween() { DOTween.Add(this); }

        internal abstract float Duration { get; }
        internal float Full => loops < 0 ? float.PositiveInfinity : Duration * loops;
        internal Tween Root => parent == null ? this : parent.Root;
        internal abstract bool Render(float t);
        internal abstract void Rewind();

        /// <summary>Runs a callback; false when it killed or restarted the top-level tween.</summary>
        internal bool Fire(TweenCallback cb)
        {
            Tween root = Root;
            int gen = root.generation;
            if (cb != null)
            {
                try { cb(); }
                catch (Exception e) { UnityEngine.Debug.LogError(e.ToString()); }
            }
            return !root.killed && root.generation == gen;
        }

        /// <summary>One frame of a top-level tween.</summary>
        internal void Step(float dt)
        {
            if (killed || !playing || complete) return;
            elapsed += dt;
            float t = (float)(elapsed - delay);
            if (t < 0) return;
            bool done = t >= Full;
            if (!Render(done ? Full : t) || !done) return;
            complete = true;
            if (Fire(onComplete) && autoKill) killed = true;
        }

        internal void KillTween(bool completeFirst)
        {
            if (killed) return;
            if (completeFirst && !complete && loops >= 0 && Render(Full))
            {
                complete = true;
                Fire(onComplete);
            }
            killed = true;
        }

        internal void RestartTween()
        {
            if (killed) return;
            generation++;
            elapsed = 0;
            complete = false;
            playing = true;
            Rewind();
        }

        internal float Eased(float x)
        {
            if (x <= 0) return 0;
            if (x >= 1) return 1;
            float s = float.IsNaN(amplitude) ? 1.70158f : amplitude;
            switch (ease)
            {
                case Ease.Linear: return x;
                case Ease.InCubic: return x * x * x;
                case Ease.OutQuint: return 1 - (float)Math.Pow(1 - x, 5);
                case Ease.OutQuart: return 1 - (float)Math.Pow(1 - x, 4);
                case Ease.InExpo: return (float)Math.Pow(2, 10 * (x - 1));
                case Ease.InOutSine: return (float)(1 - Math.Cos(Math.PI * x)) / 2;
                case Ease.OutSine: return (float)Math.Sin(x * Math.PI / 2);
                case Ease.InBack: return x * x * ((s + 1) * x - s);
                case Ease.OutBack: x -= 1; return x * x * ((s + 1) * x + s) + 1;
                case Ease.InOutBack:
                    s *= 1.525f;
                    x *= 2;
                    if (x < 1) return x * x * ((s + 1) * x - s) / 2;
                    x -= 2;
                    return (x * x * ((s + 1) * x + s) + 2) / 2;
                case Ease.OutElastic:
                    float a = float.IsNaN(amplitude) || amplitude < 1 ? 1 : amplitude;
                    float p = period > 0 ? period : 0.3f;
                    double shift = p / (2 * Math.PI) * Math.Asin(1 / a);
                    return (float)(a * Math.Pow(2, -10 * x) * Math.Sin((x - shift) * 2 * Math.PI / p) + 1);
                default: return this is Sequence ? x : 1 - (1 - x) * (1 - x);
            }
        }
    }

    /// <summary>A tween of one value: start is read on first render, apply sets the value for an eased fraction.</summary>
    public class Tweener : Tween
    {
        readonly float duration;
        readonly Action capture;
        readonly Action<float> apply;

        internal Tweener(object target, float duration, Action capture, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.capture = capture;
            this.apply = apply;
        }

        internal override float Duration => duration;

        internal override bool Render(float t)
        {
            if (!started) { started = true; capture(); }
            if (duration <= 0) { apply(1); return true; }
            int n = loops < 0 ? int.MaxValue : loops;
            int i = (int)Math.Min(t / duration, int.MaxValue);
            float x = t - i * duration;
            if (i >= n) { i = n - 1; x = duration; }
            if (loopType == LoopType.Yoyo && i % 2 == 1) x = duration - x;
            apply(Eased(x / duration));
            return true;
        }

        internal override void Rewind()
        {
            if (started) apply(0);
        }
    }

    /// <summary>A timeline of tweens and callbacks, played as one tween.</summary>
    public class Sequence : Tween
    {
        class Item { public float at; public Tween tween; public TweenCallback callback; }

        readonly List<Item> items = new List<Item>();
        float duration, lastAt, local = -1;
        int loop;

        internal override float Duration => duration;

        internal Sequence Add(float at, Tween tween, TweenCallback callback)
        {
            if (tween != null)
            {
                DOTween.active.Remove(tween);
                tween.parent = this;
                duration = Math.Max(duration, at + tween.delay + tween.Full);
            }
            items.Add(new Item { at = tween != null ? at + tween.delay : at, tween = tween, callback = callback });
            duration = Math.Max(duration, at);
            lastAt = at;
            return this;
        }

        public Sequence Append(Tween t) => Add(duration, t, null);
        public Sequence Join(Tween t) => Add(lastAt, t, null);
        public Sequence Insert(float atPosition, Tween t) => Add(atPosition, t, null);
        public Sequence AppendCallback(TweenCallback callback) => Add(duration, null, callback);
        public Sequence InsertCallback(float atPosition, TweenCallback callback) => Add(atPosition, null, callback);

        public Sequence AppendInterval(float interval)
        {
            lastAt = duration;
            duration += interval;
            return this;
        }

        internal override bool Render(float t)
        {
            started = true;
            int n = loops < 0 ? int.MaxValue : loops;
            int i = duration <= 0 ? loop : (int)Math.Min(t / duration, int.MaxValue);
            float x = duration <= 0 ? 0 : t - i * duration;
            if (i >= n) { i = n - 1; x = duration; }
            while (loop < i)
            {
                if (!Play(local, duration)) return false;
                loop++;
                RewindItems();
                local = -1;
            }
            if (!Play(local, x)) return false;
            local = x;
            return true;
        }

        /// <summary>Moves the timeline from one time of the current loop to a later one.</summary>
        bool Play(float from, float to)
        {
            if (duration > 0 && ease != Ease.Unset && ease != Ease.Linear)
            {
                from = from < 0 ? -1 : Eased(from / duration) * duration;
                to = Eased(to / duration) * duration;
            }
            for (int k = 0; k < items.Count; k++)
            {
                Item it = items[k];
                if (it.callback != null)
                {
                    if (from < it.at && it.at <= to && !Fire(it.callback)) return false;
                    continue;
                }
                float end = it.at + it.tween.Full;
                if (to < it.at || from >= end || it.tween.killed) continue;
                if (!it.tween.Render(to >= end ? it.tween.Full : to - it.at)) return false;
                if (to >= end && !Fire(it.tween.onComplete)) return false;
            }
            return true;
        }

        void RewindItems()
        {
            for (int k = items.Count - 1; k >= 0; k--)
                if (items[k].tween != null) items[k].tween.Rewind();
        }

        internal override void Rewind()
        {
            RewindItems();
            loop = 0;
            local = -1;
        }
    }

    /// <summary>The manager: keeps the top-level tweens and updates them once a frame.</summary>
    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        static bool hooked;

        internal static void Add(Tween t)
        {
            if (!hooked)
            {
                hooked = true;
                UnityEngine.PlayerLoop.tweenUpdate += Update;
            }
            active.Add(t);
        }

        static void Update(float dt)
        {
            foreach (Tween t in active.ToArray())
            {
                // As the library's safe mode: a tween whose target fails is killed and logged.
                try { t.Step(dt); }
                catch (Exception e) { t.killed = true; UnityEngine.Debug.LogWarning(e.ToString()); }
            }
            active.RemoveAll(t => t.killed);
        }

        public static Sequence Sequence() => new Sequence();

        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in active.ToArray())
                if (!t.killed && t.target != null && t.target.Equals(targetOrId)) { t.KillTween(complete); n++; }
            return n;
        }

        public static bool IsTweening(object targetOrId) =>
            active.Exists(t => !t.killed && t.target != null && t.target.Equals(targetOrId));
    }

    /// <summary>The settings and control calls, as null-safe extensions that return the same tween.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.amplitude = float.NaN; t.period = 0; return t; }
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { t.ease = ease; t.amplitude = overshoot; t.period = 0; return t; }
        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween { t.ease = ease; t.amplitude = amplitude; t.period = period; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKill = true) where T : Tween { t.autoKill = autoKill; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T Play<T>(this T t) where T : Tween { if (t != null) t.playing = true; return t; }
        public static T PlayForward<T>(this T t) where T : Tween { if (t != null) t.playing = true; return t; }
        public static void TogglePause(this Tween t) { if (t != null) t.playing = !t.playing; }
        public static void Restart(this Tween t) { t?.RestartTween(); }
        public static void Kill(this Tween t, bool complete = false) { t?.KillTween(complete); }
        public static bool IsInitialized(this Tween t) => t != null && t.started;
        public static int Loops(this Tween t) => t == null ? 0 : t.loops;
    }
}
