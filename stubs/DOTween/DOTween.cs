// Stands in for DOTween (DG.Tweening): a small linear tween engine driven by the UnityEngine stand-in's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, Flash, InOutFlash, InCubic, InQuint, InExpo, OutQuad, OutQuart, OutExpo, OutCirc, OutBack, OutBounce, InOutCirc }
    public enum PathType { Linear }
    public enum PathMode { Full3D }

    // Time runs from 0 to delay + duration * loops; a sequence drives its children with its own time.
    public class Tween
    {
        internal float delay, duration, elapsed;
        internal int loops = 1, loop;
        internal bool unscaled, started, done, killed, nested;
        internal UnityEngine.Object target;
        internal TweenCallback onComplete, onKill;

        internal float Full => delay + duration * loops;
        internal virtual bool Dead => target is not null && target == null;
        internal virtual void Begin() { }
        internal virtual void Step(float p) { }
        internal virtual void Rewind() { }

        internal void Goto(float t)
        {
            elapsed = t;
            if (done || t < delay) return;
            if (!started) { started = true; Begin(); }
            t -= delay;
            if (duration <= 0 || loops >= 0 && t >= duration * loops) { Finish(); return; }
            for (int n = (int)(t / duration); loop < n; loop++) { Step(duration); Rewind(); }
            Step(t - loop * duration);
        }

        internal void Finish()
        {
            if (done) return;
            if (!started) { started = true; Begin(); }
            Step(duration);
            done = true;
            onComplete?.Invoke();
        }
    }

    // Moves a value from its start along the given points (one point for a plain tween), linearly.
    public class Tweener : Tween
    {
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        readonly Vector3[] to;
        Vector3[] way;

        internal Tweener(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, float duration, params Vector3[] to)
        {
            this.target = target; this.get = get; this.set = set; this.duration = duration; this.to = to;
            DOTween.active.Add(this);
        }

        internal override void Begin() => way = [get(), .. to];

        internal override void Step(float p)
        {
            float k = duration > 0 ? p / duration * to.Length : to.Length;
            int i = Math.Min((int)k, to.Length - 1);
            set(way[i] + (way[i + 1] - way[i]) * (k - i));
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween t)> items = new();
        float last;

        internal Sequence() => DOTween.active.Add(this);

        internal override bool Dead => items.Any(x => !x.t.done && x.t.Dead);
        // at its end each tween completes, though float rounding may leave its own time just short of its end
        internal override void Step(float p) { foreach (var (at, t) in items) if (p < duration) t.Goto(p - at); else t.Finish(); }
        internal override void Rewind() { foreach (var (_, t) in items) { t.done = false; t.loop = 0; t.Rewind(); } }

        Sequence Put(float at, Tween t)
        {
            DOTween.active.Remove(t);
            t.nested = true;
            items.Add((at, t));
            duration = Math.Max(duration, at + t.Full);
            return this;
        }

        public Sequence Insert(float at, Tween t) { last = at; return Put(at, t); }
        public Sequence Append(Tween t) => Insert(duration, t);
        public Sequence Join(Tween t) => Insert(last, t);
        public Sequence AppendInterval(float interval) { duration += interval; return this; }
        public Sequence InsertCallback(float at, TweenCallback callback) => Put(at, new Tween { onComplete = callback });
        public Sequence AppendCallback(TweenCallback callback) => InsertCallback(duration, callback);
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new();

        static DOTween()
        {
            Host.OnFrame += () =>
            {
                foreach (var t in active.ToArray())
                {
                    if (t.killed || t.nested) continue;
                    if (t.Dead) { t.killed = true; active.Remove(t); continue; }
                    t.Goto(t.elapsed + (t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime));
                    if (t.done) t.Kill();
                }
            };
            Host.OnReset += () => { foreach (var t in active) t.killed = true; active.Clear(); };
        }

        public static Sequence Sequence() => new Sequence();
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The ease is ignored here, so every tween moves at constant speed, unlike DOTween, which
        /// shapes progress by the ease (OutBack overshoots and settles back).
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
        public static T Play<T>(this T t) where T : Tween => t;
        public static bool IsPlaying(this Tween t) => !t.killed && !t.done;

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed || t.nested) return;
            if (complete) t.Finish();
            if (t.killed) return;
            t.killed = true;
            DOTween.active.Remove(t);
            t.onKill?.Invoke();
        }
    }
}
