// Stand-in for the Unity player loop: object lifetime, messages, frames, coroutines, Invoke, Destroy, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        internal static double time, fixedTime, unscaledTime, fixedAccum, levelLoadTime;
        internal static float timeScale = 1f, fixedDeltaTime = 0.02f;
        internal static bool inFixed;
        internal static int frame, suspend;
        internal static string activeScene = "", pendingScene;
        internal static AsyncOperation pendingOp;

        internal class Invocation { public MonoBehaviour mb; public string method; public double due; public float rate; }

        public static Func<string, bool> HasScene;
        public static Action<string> BuildScene;
        public static bool QuitRequested;
        public static string PlayerPrefsPath = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".wfan", "playerprefs.txt");

        internal static IEnumerable<GameObject> Live() => all.Where(g => !g.destroyed && !g.IsAsset);
        public static IEnumerable<GameObject> Objects => Live().ToArray();
        public static GameObject CreateAsset(string name) => new GameObject(name) { asset = true };

        public static void PressKey(KeyCode k) => Input.pendingKeys.Add(k);
        public static void SetAxis(string axis, float v) => Input.axes[axis] = v;
        public static void Touch(GameObject target) => Input.pendingTouch = target;

        // ---- messages ----
        static readonly Dictionary<(Type, string, int), (MethodInfo, int)> methods = new Dictionary<(Type, string, int), (MethodInfo, int)>();
        internal static (MethodInfo m, int n) Method(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out var r)) return r;
            const BindingFlags bf = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (int n = argc; n >= 0 && r.Item1 == null; n--)
                for (var t = type; t != null && t != typeof(Behaviour) && r.Item1 == null; t = t.BaseType)
                    r = (t.GetMethods(bf).FirstOrDefault(mi => mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length == n), n);
            return methods[(type, name, argc)] = r;
        }
        internal static void Call(Component c, string name, object arg = null, int argc = 0)
        {
            var (m, n) = Method(c.GetType(), name, argc);
            if (m == null) return;
            try
            {
                if (n == 1 && arg != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(arg) && arg is IConvertible)
                    arg = Convert.ChangeType(arg, m.GetParameters()[0].ParameterType);
                var r = m.Invoke(c, n == 0 ? null : new[] { arg });
                // Any message whose method returns an IEnumerator runs as a coroutine here. Unity
                // does this only for some messages, such as Start, and not for Awake or Update.
                if (r is IEnumerator ie && c is MonoBehaviour mb) StartCoroutine(mb, ie);
            }
            catch (Exception e) { LogException(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e); }
        }
        internal static void LogException(Exception e) => Console.Error.WriteLine(e.ToString());

        // Awake/OnEnable/OnDisable as the object's active state and the behaviours' enabled flags now say.
        internal static void Sync(GameObject go, bool deep)
        {
            if (suspend > 0 || !go || go.IsAsset) return;
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (go.activeInHierarchy)
                {
                    if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                    if (mb.enabled && !mb.enabledSent && go.activeInHierarchy && !mb.destroyed) { mb.enabledSent = true; Call(mb, "OnEnable"); }
                    else if (!mb.enabled && mb.enabledSent) { mb.enabledSent = false; Call(mb, "OnDisable"); }
                }
                else
                {
                    if (mb.enabledSent) { mb.enabledSent = false; Call(mb, "OnDisable"); }
                    foreach (var co in mb.coroutines.ToArray()) Stop(co);
                }
            }
            if (deep) foreach (var t in go.transform.children.ToArray()) Sync(t.gameObject, true);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (var g in Live().ToArray())
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && mb.awoken && g.activeInHierarchy) yield return mb;
        }
        static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (var mb in Behaviours())
                    if (!mb.started) { mb.started = any = true; Call(mb, "Start"); }
            }
        }
        internal static void Broadcast(string message)
        {
            foreach (var mb in Behaviours()) if (mb.started) Call(mb, message);
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, bool place, Vector3 pos, Quaternion rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null) return (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
            var map = new Dictionary<object, object>();
            suspend++;
            GameObject root;
            try
            {
                root = CopyTree(go, null, map);
                foreach (var kv in map.ToArray())
                    if (kv.Key is Component sc) CopyFields(sc, kv.Value, map, 0);
                root.name = go.name + "(Clone)";
                root.transform.position = place ? pos : go.transform.position;
                root.transform.rotation = place ? rot : go.transform.rotation;
            }
            finally { suspend--; }
            Sync(root, true);
            return (Object)map[original];
        }
        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var d = new GameObject(src.name) { tag = src.tag, layer = src.layer, _active = src._active };
            if (parent != null) { d.transform._parent = parent; parent.children.Add(d.transform); }
            map[src] = d;
            map[src.transform] = d.transform;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = d;
                d.components.Add(n);
                map[c] = n;
            }
            foreach (var ch in src.transform.children) CopyTree(ch.gameObject, d.transform, map);
            return d;
        }
        /// <summary>
        /// Instantiate also copies the backing fields of auto-properties here. Unity serializes
        /// such fields only when they are marked with field: SerializeField, so in Unity those
        /// values are not carried into the clone.
        /// </summary>
        static bool Serialized(FieldInfo f) => !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Copyable(f.FieldType)
            && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.Name.EndsWith("k__BackingField"));
        static bool Copyable(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || (t.IsArray && Copyable(t.GetElementType()))
            || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Copyable(t.GetGenericArguments()[0]))
            || (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(ICollection).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t));
        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }
        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                    return na;
                case IList l when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) nl.Add(CopyValue(e, map, depth));
                    return nl;
            }
            if (v.GetType().IsValueType || depth > 7) return v;
            var n = RuntimeHelpers.GetUninitializedObject(v.GetType());
            CopyFields(v, n, map, depth + 1);
            return n;
        }

        // ---- Destroy ----
        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                foreach (var ch in g.transform.children.ToArray()) DestroyNow(ch.gameObject);
                foreach (var c in g.components.ToArray()) DestroyComponent(c);
                g.transform._parent?.children.RemoveAll(t => ReferenceEquals(t, g.transform));
                all.RemoveAll(x => ReferenceEquals(x, g));
                g.destroyed = true;
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (o is Component c) { DestroyComponent(c); c.go.components.RemoveAll(x => ReferenceEquals(x, c)); }
            else o.destroyed = true;
        }
        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.enabledSent) { mb.enabledSent = false; Call(mb, "OnDisable"); }
                if (mb.awoken) Call(mb, "OnDestroy");
                foreach (var co in mb.coroutines.ToArray()) Stop(co);
            }
            c.destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (!mb.gameObject.activeInHierarchy || mb.gameObject.IsAsset)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, routine = routine };
            coroutines.Add(co);
            mb.coroutines.Add(co);
            Advance(co);
            return co;
        }
        internal static void Stop(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
            co.owner.coroutines.Remove(co);
        }
        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (co.done) return;
            if (!more)
            {
                Stop(co);
                if (co.waiter != null && !co.waiter.done) Advance(co.waiter);
                return;
            }
            object y = co.routine.Current;
            co.ready = frame + 1;
            co.wait = y;
            if (y is WaitForSeconds w) co.until = time + w.seconds;
            else if (y is IEnumerator ie && !(y is CustomYieldInstruction)) y = co.wait = StartCoroutine(co.owner, ie);
            if (y is Coroutine c && !c.done) c.waiter = co;
        }
        static bool Ready(Coroutine co)
        {
            if (frame < co.ready) return false;
            switch (co.wait)
            {
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                case WaitForSeconds _: return time >= co.until - 1e-6;
                case Coroutine c: return c.done;
                case AsyncOperation a: return a.isDone;
                default: return true;
            }
        }
        static void StepCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) Stop(co);
                else if (Ready(co)) Advance(co);
            }
        }
        static void StepInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (!inv.mb) { invokes.Remove(inv); continue; }
                if (time < inv.due - 1e-6 || !invokes.Contains(inv)) continue;
                if (inv.rate < 0) invokes.Remove(inv);
                else inv.due = inv.rate > 0 ? inv.due + inv.rate : time;
                Call(inv.mb, inv.method);
            }
        }

        // ---- frames ----
        public static void Frame()
        {
            frame++;
            // Every frame advances scaled time by 0.02 s times timeScale, and unscaled time by
            // 0.02 s. In Unity, deltaTime follows real frame time.
            double dt = 0.02 * timeScale;
            time += dt;
            unscaledTime += 0.02;
            Input.BeginFrame();
            RunStarts();
            fixedAccum += dt;
            while (fixedDeltaTime > 0 && fixedAccum >= fixedDeltaTime - 1e-6)
            {
                fixedAccum -= fixedDeltaTime;
                fixedTime += fixedDeltaTime;
                inFixed = true;
                try { Broadcast("FixedUpdate"); Physics2D.Step(); }
                finally { inFixed = false; }
                RunStarts();
            }
            Broadcast("Update");
            StepCoroutines();
            StepInvokes();
            Animator.StepAll();
            Broadcast("LateUpdate");
            Camera.Render();
            Input.EndFrame();
            // Queued destroys run after LateUpdate and rendering here. Unity finishes delayed
            // destruction after the Update loop but before rendering. Objects that a destroy in
            // one pass queues for now are handled in the next pass, up to ten passes.
            for (int pass = 0; pass < 10; pass++)
            {
                var due = destroyQueue.Where(d => d.at <= time + 1e-6).ToList();
                if (due.Count == 0) break;
                destroyQueue.RemoveAll(due.Contains);
                foreach (var d in due) DestroyNow(d.obj);
            }
            if (pendingScene != null) LoadPending();
        }

        public static void Run(float seconds)
        {
            for (double left = seconds; left > 1e-6 && !QuitRequested;)
            {
                WWW.WaitPending();
                left -= timeScale > 0 ? 0.02 * timeScale : 0.02;
                Frame();
            }
        }

        static void LoadPending()
        {
            string name = pendingScene;
            var op = pendingOp;
            pendingScene = null;
            op.isDone = true;
            if (HasScene == null || !HasScene(name))
            {
                Console.WriteLine("scene " + name + " is not in the scene table");
                return;
            }
            foreach (var g in Live().ToArray())
                if (g.transform.parent == null && !g.dontDestroy) DestroyNow(g);
            activeScene = name;
            levelLoadTime = time;
            suspend++;
            try { BuildScene?.Invoke(name); }
            finally { suspend--; }
            foreach (var g in Live().ToArray()) if (g.transform.parent == null) Sync(g, true);
        }

        public static void Reset()
        {
            foreach (var g in all.ToArray()) if (g.transform._parent == null) DestroyNow(g);
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            activeScene = "";
            time = fixedTime = unscaledTime = fixedAccum = levelLoadTime = 0;
            frame = suspend = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            Input.Clear();
            QuitRequested = false;
            Physics2D.Clear();
        }
    }
}
