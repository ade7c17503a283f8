// Part of the plain stand-in of DOTween (not DOTween): the tween registry, its frame runner, DOTween.To and DOTween.Kill.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Creates and kills tweens; every live tween is advanced once a frame by a hidden "[DOTween]" object.</summary>
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static Runner runner;

        sealed class Runner : MonoBehaviour
        {
            void Update()
            {
                float dt = Time.deltaTime;
                foreach (Tween t in tweens.ToArray()) t.Advance(dt);
                tweens.RemoveAll(t => !t.active);
            }
        }

        internal static Tweener Make<T>(UnityEngine.Object target, DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideAndDontSave;
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
            Tweener t = new ValueTweener<T>(getter, setter, end, lerp);
            t.target = target;
            t.hasTarget = !ReferenceEquals(target, null);
            t.duration = duration;
            tweens.Add(t);
            return t;
        }

        public static Tweener To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
        {
            return Make(null, getter, setter, endValue, duration, (a, b, t) => a + (long)Math.Round((b - a) * (double)t));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Make(null, getter, setter, endValue, duration, Vector2.LerpUnclamped);
        }

        /// <summary>Tweens a float from startValue to endValue, passing each value to setter.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Make(null, () => startValue, setter, endValue, duration, Mathf.LerpUnclamped);
        }

        /// <summary>Kills every live tween whose target is the given object (a tween is no target); returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null) return 0;
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || !ReferenceEquals(t.target, targetOrId)) continue;
                t.Kill(complete);
                n++;
            }
            return n;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

// Namespaces that the game's scripts name in `using` lines but take no type from.
namespace DG.Tweening.Plugins.Options { static class NamespaceMarker { } }
namespace DG.Tweening.Plugins.Core.PathCore { static class NamespaceMarker { } }
