// Stand-in for Unity's player loop: the frame loop the host steps, messages by reflection, coroutines, Destroy, scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        public const float FrameSeconds = 1f / 60f;

        /// <summary>Raised once a frame after Update and coroutines, before LateUpdate.</summary>
        public static event Action FrameTick;
        /// <summary>Raised once a fixed step after FixedUpdate.</summary>
        public static event Action FixedTick;
        /// <summary>Raised by Reset so that stand-ins clear their static state.</summary>
        public static event Action OnReset;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();
        static float fixedAccumulator;
        internal static bool building;

        /// <summary>Runs make with building set, so the objects it creates stay asleep; then restores the flag.</summary>
        internal static T Building<T>(Func<T> make)
        {
            var was = building;
            building = true;
            try { return make(); }
            finally { building = was; }
        }

        public static bool quitRequested;

        internal static void Register(GameObject go) { objects.Add(go); }

        /// <summary>Live scene objects, prefab assets and destroyed ones left out.</summary>
        internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && !g.isAsset).ToList(); }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (var g in Live())
            {
                if (!includeInactive && !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (var c in g.components.ToList())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        public static void Reset()
        {
            // The last run's objects go as on quitting (OnDisable, OnDestroy), so static events lose their subscribers.
            foreach (var g in Roots()) DestroyNow(g);
            OnReset?.Invoke();
            // A restart leaves nothing alive: the objects and their components count as destroyed.
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear();
            coroutines.Clear();
            keptNull.Clear();
            destroyQueue.Clear();
            fixedAccumulator = 0;
            quitRequested = false;
            building = false;
            Time.Reset();
            Input.Clear();
            SceneManagement.SceneManager.ResetScenes();
        }

        // ---------- messages ----------

        /// <summary>The method of that name declared nearest the most-derived type, private ones included.</summary>
        static MethodInfo FindMessage(Type type, string name)
        {
            if (messageCache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                if (m != null) break;
            }
            messageCache[(type, name)] = m;
            return m;
        }

        internal static bool Send(object target, string name, object arg)
        {
            var m = FindMessage(target.GetType(), name);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) };
            try
            {
                var result = m.Invoke(target, args);
                if (result is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException);
            }
            return true;
        }

        static object Convert(object arg, Type type)
        {
            if (arg == null || type.IsInstanceOfType(arg)) return arg;
            if (type.IsEnum && arg is string s) return Enum.Parse(type, s);
            if (type.IsEnum) return Enum.ToObject(type, arg);
            return System.Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        // ---------- lifecycle ----------

        internal static void ComponentAdded(Component c)
        {
            if (building || c.go.isAsset || !c.go.activeInHierarchy) return;
            Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.destroyed || c is Transform) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake", null);
            }
            if (!c.destroyed && c.go.activeInHierarchy && (!(c is Behaviour b) || b.enabled)) Enable(c);
        }

        internal static void Enable(Component c)
        {
            if (c.enableSent) return;
            c.enableSent = true;
            Send(c, "OnEnable", null);
        }

        internal static void Disable(Component c)
        {
            if (!c.enableSent) return;
            c.enableSent = false;
            Send(c, "OnDisable", null);
        }

        internal static void Activate(GameObject go)
        {
            if (building || go.isAsset) return;
            foreach (var c in go.components.ToList())
                if (go.activeInHierarchy) Wake(c);
            foreach (var child in go.transform.children.ToList())
                if (child.go.activeSelf_) Activate(child.go);
        }

        internal static void Deactivate(GameObject go)
        {
            if (go.isAsset) return;
            foreach (var child in go.transform.children.ToList())
                if (child.go.activeSelf_) Deactivate(child.go);
            foreach (var c in go.components.ToList()) Disable(c);
            coroutines.RemoveAll(co => co.owner != null && co.owner.go == go);
        }

        /// <summary>Wakes every active object that was created while a scene was being built.</summary>
        internal static void WakeAll(IEnumerable<GameObject> roots)
        {
            foreach (var g in roots.ToList())
                if (g.activeInHierarchy) Activate(g);
        }

        // ---------- destroy ----------

        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            // Unity refuses to destroy an asset and logs an error, but here a prefab object held
            // as an asset is torn down like a scene object.
            if (obj == null) return;
            if (obj is GameObject go)
            {
                // As in Unity, OnDisable still finds the children, which go after.
                if (go.activeInHierarchy) foreach (var c in go.components.ToList()) Disable(c);
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.go);
                foreach (var c in go.components.ToList()) KillComponent(c);
                go.transform.parent_?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) return;
                Disable(c);
                KillComponent(c);
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void KillComponent(Component c)
        {
            if (c.destroyed) return;
            if (c.awoken) Send(c, "OnDestroy", null);
            c.destroyed = true;
            coroutines.RemoveAll(co => co.owner == c);
        }

        // ---------- coroutines ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            // Unity refuses to start a coroutine on an inactive GameObject and logs an error; this
            // stub still runs it to its first yield, and RunCoroutines drops it at its next pass.
            var co = new Coroutine { owner = owner };
            if (routine == null) { co.done = true; return co; }
            co.stack.Push(routine);
            // A coroutine started during Update that yields null or any other plain value is found
            // Ready in RunCoroutines(false) later in that same frame, so it resumes one frame
            // earlier than in Unity, which resumes it after the next frame's Update.
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        /// <summary>Runs the coroutine until it yields something to wait on.</summary>
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; return; }
                var e = co.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); co.done = true; return; }
                if (!more) { co.stack.Pop(); continue; }
                var y = e.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingOn = y;
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                else if (y is WaitForSecondsRealtime r) co.resumeAt = Time.unscaledTime + r.waitTime;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            var y = co.waitingOn;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            switch (y)
            {
                case WaitForSeconds _: return Time.time >= co.resumeAt;
                case WaitForSecondsRealtime _: return Time.unscaledTime >= co.resumeAt;
                case Coroutine other: return other.done;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done) continue;
                if (co.owner == null || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
                if (Ready(co, endOfFrame)) { co.waitingOn = null; Advance(co); }
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---------- the frame ----------

        static List<Component> Behaviours()
        {
            var list = new List<Component>();
            foreach (var g in objects.ToList())
            {
                if (g.destroyed || g.isAsset || !g.activeInHierarchy) continue;
                foreach (var c in g.components)
                    if (c.awoken && !c.destroyed && !(c is Transform) && (!(c is Behaviour b) || b.enabled)) list.Add(c);
            }
            return list;
        }

        static void Call(string message)
        {
            foreach (var c in Behaviours())
                if (!c.destroyed && c.go.activeInHierarchy && (!(c is Behaviour b) || b.enabled)) Send(c, message, null);
        }

        static void StartPending()
        {
            foreach (var c in Behaviours())
            {
                if (c.started || c.destroyed) continue;
                c.started = true;
                Send(c, "Start", null);
            }
        }

        /// <summary>Runs one frame: scene loads, Start, fixed steps, Start, Update, coroutines, LateUpdate, end of frame.</summary>
        public static void Step()
        {
            Time.BeginFrame();
            SceneManagement.SceneManager.ProcessPending();

            // Objects made since the last frame start before their first FixedUpdate, as in Unity.
            StartPending();
            fixedAccumulator += Time.deltaTime;
            float step = Time.fixedDeltaTime;
            while (step > 0 && fixedAccumulator >= step)
            {
                fixedAccumulator -= step;
                Time.inFixedStep = true;
                Call("FixedUpdate");
                FixedTick?.Invoke();
                Time.inFixedStep = false;
            }

            StartPending();
            Call("Update");
            RunCoroutines(false);
            FrameTick?.Invoke();
            Call("LateUpdate");
            RunCoroutines(true);

            foreach (var obj in destroyQueue.ToList())
            {
                destroyQueue.Remove(obj);
                DestroyNow(obj);
            }
            Input.EndFrame();
        }

        /// <summary>Sends OnApplicationPause and OnApplicationFocus to every live behaviour.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (var c in Behaviours())
            {
                Send(c, "OnApplicationPause", paused);
                Send(c, "OnApplicationFocus", !paused);
            }
        }

        internal static void DestroySceneObjects()
        {
            foreach (var g in objects.ToList())
                if (!g.destroyed && !g.isAsset && g.transform.parent_ == null && !g.keepOnLoad) DestroyNow(g);
            coroutines.RemoveAll(c => c.owner == null);
        }

        internal static List<GameObject> Roots() { return Live().Where(g => g.transform.parent_ == null).ToList(); }
    }
}
