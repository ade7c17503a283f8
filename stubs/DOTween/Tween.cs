// Part of the plain stand-in of DOTween (not DOTween): tweens, their timeline, easing and chained settings.
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Linear, OutQuad, OutExpo }
    public enum RotateMode { Fast }

    /// <summary>A running animation: waits its delay, reads its start value, then moves to the end value over its
    /// duration, frame by frame, looping as set; advanced by DOTween's hidden runner.</summary>
    public abstract class Tween
    {
        public float timeScale = 1f;
        internal UnityEngine.Object target;
        internal bool hasTarget, active = true, started, completing;
        internal float duration, delay, waited, position;
        internal int loops = 1, loopsDone;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete, onKill;

        internal abstract void Startup();
        internal abstract void Apply(float t);

        /// <summary>Stops the tween; with complete=true it first jumps to the end and calls OnComplete.</summary>
        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete) { Complete(); return; }
            active = false;
            onKill?.Invoke();
        }

        /// <summary>Jumps to the end value, calls OnComplete and kills the tween.</summary>
        public void Complete()
        {
            if (!active || completing) return;
            if (!started) { started = true; Startup(); }
            Apply(1f);
            Finish();
        }

        void Finish()
        {
            completing = true;
            onComplete?.Invoke();
            Kill();
        }

        internal void Advance(float dt)
        {
            if (!active) return;
            if (hasTarget && target == null) { active = false; return; }
            dt *= timeScale;
            if (!started)
            {
                waited += dt;
                if (waited < delay) return;
                dt = waited - delay;
                started = true;
                Startup();
            }
            position += dt;
            while (position >= duration)
            {
                loopsDone++;
                if ((loops >= 0 && loopsDone >= loops) || duration <= 0f) { Apply(1f); Finish(); return; }
                position -= duration;
            }
            Apply(EaseValue(ease, position / duration));
        }

        static float EaseValue(Ease e, float t)
        {
            switch (e)
            {
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                default: return t;
            }
        }
    }

    /// <summary>A tween of one value read and written through a getter and a setter.</summary>
    public abstract class Tweener : Tween { }

    sealed class ValueTweener<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly T end;
        T start;

        internal ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T end, Func<T, T, float, T> lerp)
        {
            this.getter = getter; this.setter = setter; this.end = end; this.lerp = lerp;
        }
        internal override void Startup() { start = getter(); }
        internal override void Apply(float t) { setter(t >= 1f ? end : lerp(start, end, t)); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        /// <summary>Plays the tween loops times (-1 = forever), each time from the start value.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
    }
}
