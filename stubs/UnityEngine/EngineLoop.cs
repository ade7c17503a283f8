// Stand-in of the Unity engine (not Unity): the frame loop, script messages, coroutines, timers, destroy queue.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The frame driver: the host and the tests call Frame(step) to advance Time and run one frame.</summary>
    public static class EngineLoop
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        internal static Action pendingSceneLoad;

        class InvokeTimer { public MonoBehaviour owner; public string method; public float at; public float repeat; }

        public static IEnumerable<GameObject> SceneObjects() { return objects.ToArray(); }
        internal static void Register(GameObject go) { objects.Add(go); }

        /// <summary>Advances Time by step seconds and runs one frame: Start, Update, timers, coroutines, LateUpdate, end of frame.</summary>
        public static void Frame(float step)
        {
            Time.Advance(step);
            foreach (MonoBehaviour mb in pendingStart.ToArray())
            {
                if (mb.destroyed || !mb.isActiveAndEnabled || mb.started) continue;
                pendingStart.Remove(mb);
                mb.started = true;
                object r = Call(mb, "Start", null);
                if (r is IEnumerator e) StartCoroutine(mb, e, "Start");
            }
            MonoBehaviour[] live = behaviours.ToArray();
            // FixedUpdate runs once per frame, right after Start, whatever the step. Unity runs it
            // on the fixedDeltaTime clock, zero or more times per frame.
            foreach (MonoBehaviour mb in live) if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "FixedUpdate", null);
            foreach (MonoBehaviour mb in live) if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "Update", null);
            foreach (InvokeTimer t in invokes.ToArray())
            {
                if (Time.time < t.at || !invokes.Contains(t)) continue;
                if (t.repeat > 0f) t.at += t.repeat; else invokes.Remove(t);
                if (!t.owner.destroyed && t.owner.isActiveAndEnabled) Call(t.owner, t.method, null);
            }
            ResumeCoroutines(false);
            foreach (MonoBehaviour mb in live) if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "LateUpdate", null);
            ResumeCoroutines(true);
            foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
            {
                if (d.Value > Time.time) continue;
                destroyQueue.Remove(d);
                if (!d.Key.destroyed) DestroyNow(d.Key);
            }
            if (pendingSceneLoad != null) { Action a = pendingSceneLoad; pendingSceneLoad = null; a(); }
        }

        /// <summary>Sends OnApplicationFocus(focus) to every active script, as the player does when the app gains or loses focus.</summary>
        public static void ApplicationFocus(bool focus)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (!mb.destroyed && mb.isActiveAndEnabled) Call(mb, "OnApplicationFocus", focus);
        }

        /// <summary>Destroys every object and clears every queue, as a new start of the player; time goes on.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null && !go.destroyed) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); pendingStart.Clear(); coroutines.Clear(); destroyQueue.Clear(); invokes.Clear();
            pendingSceneLoad = null;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (methodCache.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition) { m = mi; break; }
                if (m != null) break;
            }
            methodCache[key] = m;
            return m;
        }

        /// <summary>Calls a script message by name, as Unity does; an exception is logged and the frame goes on.</summary>
        internal static object Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (c.gameObject.activeInHierarchy) Activate(mb);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
            if (mb.destroyed || !mb.enabledValue || !mb.gameObject.activeInHierarchy) return;
            Call(mb, "OnEnable", null);
            if (!mb.started && !mb.startQueued) { mb.startQueued = true; pendingStart.Add(mb); }
        }

        internal static void EnableChanged(MonoBehaviour mb, bool enabled)
        {
            if (enabled) Activate(mb); else Call(mb, "OnDisable", null);
        }

        /// <summary>Runs Awake/OnEnable or OnDisable over a subtree whose active state in the hierarchy changed.</summary>
        internal static void PropagateActive(GameObject go, bool active)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            Collect(go, list, true);
            foreach (MonoBehaviour mb in list)
            {
                if (active) Activate(mb);
                else
                {
                    if (mb.awoken && mb.enabledValue) Call(mb, "OnDisable", null);
                    StopAllCoroutines(mb);
                }
            }
        }

        static void Collect(GameObject go, List<MonoBehaviour> list, bool top)
        {
            if (!top && !go.activeSelfValue) return;
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) list.Add(mb);
            foreach (Transform t in go.transform.children.ToArray()) Collect(t.gameObject, list, false);
        }

        /// <summary>Registers a copied tree with the scene and wakes its active scripts.</summary>
        internal static void Adopt(GameObject root)
        {
            List<GameObject> all = new List<GameObject>();
            Walk(root, all);
            foreach (GameObject go in all) { go.isAsset = false; objects.Add(go); }
            foreach (GameObject go in all) foreach (Component c in go.components) if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (root.activeInHierarchy) PropagateActive(root, true);
        }

        static void Walk(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform t in go.transform.children) Walk(t.gameObject, all);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> all = new List<GameObject>();
                Walk(go, all);
                bool active = go.activeInHierarchy;
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb) EndBehaviour(mb, active && g.activeInHierarchy);
                if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
                go.transform.parentValue = null;
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Component c)
            {
                // Destroying a Transform here destroys its whole GameObject, whereas Unity refuses
                // to destroy a Transform and logs an error.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is MonoBehaviour mb) EndBehaviour(mb, mb.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void EndBehaviour(MonoBehaviour mb, bool active)
        {
            if (mb.destroyed) return;
            if (active && mb.awoken && mb.enabledValue) Call(mb, "OnDisable", null);
            if (mb.awoken) Call(mb, "OnDestroy", null);
            StopAllCoroutines(mb);
            CancelInvoke(mb, null);
            behaviours.Remove(mb);
            pendingStart.Remove(mb);
            mb.destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            Coroutine co = new Coroutine { owner = owner, root = routine, method = method };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y;
                if (y is WaitForSeconds ws) co.until = Time.time + ws.seconds;
                else if (y is WaitForSecondsRealtime wr) co.until = Time.realtimeSinceStartup + wr.waitTime;
                co.waitFrame = Time.frameCount;
                return;
            }
        }

        static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Time.time >= co.until;
            if (w is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= co.until;
            if (w is Coroutine other) return other.done;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            if (w is AsyncOperation op) return op.isDone;
            // Null, WaitForFixedUpdate and any other yielded value resume in the next frame, after
            // Update. In Unity, WaitForFixedUpdate resumes after the next FixedUpdate, before
            // Update.
            return Time.frameCount > co.waitFrame;
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                if (co.owner != null && (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)) { Finish(co); continue; }
                if (Ready(co, endOfFrame)) Step(co);
            }
        }

        internal static void StopCoroutine(MonoBehaviour owner, object key)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == owner && (ReferenceEquals(co, key) || ReferenceEquals(co.root, key) || (key is string s && co.method == s)))
                    Finish(co);
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.ToArray()) if (co.owner == owner) Finish(co);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeTimer { owner = owner, method = method, at = Time.time + delay, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(t => t.owner == owner && (method == null || t.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Exists(t => t.owner == owner && (method == null || t.method == method));
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string method;
        internal object wait;
        internal float until;
        internal int waitFrame;
        internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime;
        float until = -1f;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get { if (until < 0f) until = Time.realtimeSinceStartup + waitTime; return Time.realtimeSinceStartup < until; }
        }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress jumps from 0 to 1 when the operation completes, whereas Unity reports values in
        /// between.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;
        internal void Complete() { isDone = true; completed?.Invoke(this); }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Both unscaled values return the scaled ones, so they differ from Unity whenever
        /// timeScale is not 1. For example, with a step of 0.1 and a timeScale of 0.5,
        /// unscaledDeltaTime gives 0.05 here but 0.1 in Unity.
        /// </summary>
        public static float unscaledDeltaTime { get { return deltaTime; } }
        public static float unscaledTime { get { return time; } }
        /// <summary>
        /// realtimeSinceStartup advances only by the steps passed to Frame, not by wall-clock time
        /// as in Unity, so realtime waits move only when frames run.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        /// <summary>
        /// This is the total time and is not reset by a scene load, as it is in Unity. Likewise,
        /// smoothDeltaTime below is the plain, unsmoothed deltaTime.
        /// </summary>
        public static float timeSinceLevelLoad { get { return time; } }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float smoothDeltaTime { get { return deltaTime; } }
        internal static void Advance(float step)
        {
            frameCount++;
            deltaTime = step * timeScale;
            time += deltaTime;
            realtimeSinceStartup += step;
        }
    }
}
