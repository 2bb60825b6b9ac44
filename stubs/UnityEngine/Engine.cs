// Plain stand-in for the Unity engine: replaces the engine's player loop. Engine is the host side a caller
// drives (register scenes, run frames, press keys, make prefabs, reset, read what happened); Messages calls the
// scripts' messages by name and Cloner does what Instantiate does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>What happened: logs, sounds that started, scene loads, errors and the quit, in order.</summary>
        public static readonly List<string> Events = new List<string>();
        public static bool QuitRequested { get; internal set; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static string activeScene = "";
        static int pendingScene = -1;
        static AsyncOperation pendingOperation;
        static int pendingOperationScene;

        class Timer { public double due; public int dueFrame = -1; public bool endOfFrame, unscaled, coroutine; public MonoBehaviour owner; public string invoke; public Action action; public Func<bool> ready; public long order; }
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<Object, double> destroys = new Dictionary<Object, double>(ReferenceEqualityComparer.Instance);
        static long order;
        internal static int frame;
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), heldLastFrame = new HashSet<KeyCode>();

        internal static void Register(GameObject go) => objects.Add(go);
        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => g.InScene).ToList();

        internal static void Record(string line)
        {
            Events.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Host call: the build's scene list, in build order, each name with the code that builds its objects.</summary>
        public static void RegisterScenes(params (string name, Action build)[] list) => scenes.AddRange(list);

        /// <summary>Host call: a prefab, an object outside the scene that serves only as an original for Instantiate.
        /// Put its children under it before adding their components.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.prefab = true;
            return go;
        }

        public static void Press(KeyCode key) => held.Add(key);
        public static void Release(KeyCode key) => held.Remove(key);

        /// <summary>Host call: clears every object, scene, timer, the time, input, PlayerPrefs and the event list.</summary>
        public static void Reset()
        {
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); scenes.Clear(); timers.Clear(); destroys.Clear(); Events.Clear();
            held.Clear(); heldLastFrame.Clear(); Physics.touching.Clear(); PlayerPrefs.values.Clear();
            activeScene = ""; pendingScene = -1; pendingOperation = null; frame = 0;
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1; Time.unscaledTime = 0;
            QuitRequested = false; Screen.fullScreen = true;
        }

        /// <summary>Host call: runs one frame of the given length in seconds.</summary>
        public static void Step(float seconds = 1f / 60f)
        {
            frame++;
            LoadPendingScene();
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += seconds;

            for (int pass = 0; pass < 10; pass++)
            {
                var toStart = Behaviours().Where(b => !b.started && b.enabled).ToList();
                if (toStart.Count == 0) break;
                foreach (var b in toStart)
                    if (Live(b) && !b.started && b.enabled) { b.started = true; Messages.Send(b, "Start"); }
            }
            // FixedUpdate and the physics step run exactly once per Step, over the whole frame's
            // deltaTime, and not at all while timeScale is 0. Unity instead runs them zero or more
            // times per frame on its fixed timestep.
            if (Time.timeScale > 0)
            {
                Run("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            // This loop sends no LateUpdate, which Unity calls on each enabled script after every
            // Update.
            Run("Update");
            RunTimers(t => !t.endOfFrame);
            RunTimers(t => t.endOfFrame);
            RunDestroys();
            heldLastFrame.Clear();
            heldLastFrame.UnionWith(held);
        }

        static List<MonoBehaviour> Behaviours()
            => SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static bool Live(MonoBehaviour b) => !b.destroyed && b.gameObject.InScene && b.gameObject.activeInHierarchy;

        static void Run(string message)
        {
            foreach (var b in Behaviours())
                if (b.started && b.enabled && Live(b)) Messages.Send(b, message);
        }

        internal static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            Messages.Send(b, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.InScene || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken && !b.destroyed) Awake(b);
            foreach (var child in go.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        // ---- timers: Invoke, coroutines, delayed sounds ----

        internal static void QueueInvoke(MonoBehaviour owner, string method, float delay)
            => timers.Add(new Timer { due = Time.time + delay, owner = owner, invoke = method, action = () => Messages.Send(owner, method), order = order++ });

        internal static bool IsInvoking(MonoBehaviour owner, string method) => timers.Any(t => ReferenceEquals(t.owner, owner) && t.invoke == method);

        internal static void After(float unscaledDelay, Action action)
            => timers.Add(new Timer { due = Time.unscaledTime + unscaledDelay, unscaled = true, action = action, order = order++ });

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.finished = true; return; }
            }
            catch (Exception e)
            {
                co.finished = true;
                Messages.Report(e);
                return;
            }
            var t = new Timer { owner = co.owner, action = () => Advance(co), coroutine = true, order = order++ };
            switch (co.routine.Current)
            {
                case WaitForSeconds w: t.due = Time.time + w.seconds; break;
                case WaitForEndOfFrame _: t.endOfFrame = true; t.dueFrame = frame; break;
                case AsyncOperation op: t.dueFrame = frame + 1; t.ready = () => op.isDone; break;
                case Coroutine inner: t.dueFrame = frame + 1; t.ready = () => inner.finished; break;
                case IEnumerator nested: var sub = StartCoroutine(co.owner, nested); t.dueFrame = frame + 1; t.ready = () => sub.finished; break;
                default: t.dueFrame = frame + 1; break;
            }
            timers.Add(t);
        }

        static void RunTimers(Func<Timer, bool> phase)
        {
            var due = timers.Where(t => phase(t) && Due(t)).OrderBy(t => t.dueFrame >= 0 ? double.MinValue : t.due).ThenBy(t => t.order).ToList();
            foreach (var t in due)
            {
                if (!timers.Remove(t)) continue;
                if (t.ready != null && !t.ready()) { t.dueFrame = frame + 1; timers.Add(t); continue; }
                if (t.owner is null || !t.owner.destroyed) t.action();
            }
        }

        static bool Due(Timer t) => t.dueFrame >= 0 ? t.dueFrame <= frame
            : t.due <= (t.unscaled ? Time.unscaledTime : Time.time) + 1e-6;

        internal static void StopInactiveCoroutines()
            => timers.RemoveAll(t => t.coroutine && !t.owner.gameObject.activeInHierarchy);

        // ---- destroying ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject g && !g.InScene || obj is Component c && !c.gameObject.InScene)
            {
                Record("error: Destroying assets is not permitted to avoid data loss: " + obj.name);
                return;
            }
            double due = delay <= 0 ? double.MinValue : Time.time + delay;
            destroys[obj] = destroys.TryGetValue(obj, out var earlier) ? Math.Min(earlier, due) : due;
        }

        static void RunDestroys()
        {
            foreach (var (obj, due) in destroys.Where(d => d.Value <= Time.time + 1e-6).ToList())
            {
                destroys.Remove(obj);
                DestroyNow(obj);
            }
        }

        /// <summary>
        /// The removed scripts get no OnDestroy message here, whereas Unity sends OnDestroy to
        /// them. A Transform passed in is skipped silently, while Unity logs an error and keeps it.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
                foreach (var c in go.components) c.destroyed = true;
                objects.Remove(go);
                timers.RemoveAll(t => t.owner != null && t.owner.gameObject == go);
            }
            else if (obj is Transform) return;
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                timers.RemoveAll(t => ReferenceEquals(t.owner, c));
            }
            obj.destroyed = true;
        }

        // ---- scenes ----

        internal static int SceneIndex(string name) => scenes.FindIndex(s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase));

        internal static void RequestLoad(int index) => pendingScene = index;

        internal static bool SceneExists(int index) => index >= 0 && index < scenes.Count;

        internal static AsyncOperation RequestLoadAsync(int index)
        {
            pendingOperation = new AsyncOperation();
            pendingOperationScene = index;
            return pendingOperation;
        }

        static void LoadPendingScene()
        {
            if (pendingOperation != null && pendingScene < 0)
            {
                if (pendingOperation.progress < 0.9f) pendingOperation.progress = 0.9f;
                else { pendingScene = pendingOperationScene; pendingOperation.progress = 1; }
            }
            if (pendingScene < 0) return;
            var (name, build) = scenes[pendingScene];
            var operation = pendingOperation;
            pendingScene = -1;
            pendingOperation = null;
            foreach (var go in SceneObjects().Where(g => g.transform.parent == null && !g.keepOnLoad)) DestroyNow(go);
            activeScene = name;
            Record("scene: " + name);
            build?.Invoke();
            if (operation != null) { operation.progress = 1; operation.isDone = true; }
        }
    }

    /// <summary>Calls a script's messages (its private methods) by name, as the engine does, and logs what they throw.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        static MethodInfo Find(Type type, string name, int arguments)
        {
            if (cache.TryGetValue((type, name, arguments), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == arguments);
            return cache[(type, name, arguments)] = m;
        }

        internal static object Call(MonoBehaviour target, string name, params object[] args)
        {
            var m = Find(target.GetType(), name, args.Length);
            if (m == null) { Engine.Record($"error: {target.GetType().Name}.{name} not found"); return null; }
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        internal static void Send(MonoBehaviour target, string name, params object[] args)
        {
            if (Find(target.GetType(), name, args.Length) == null) return;
            if (Call(target, name, args) is IEnumerator routine) target.StartCoroutine(routine);
        }

        internal static void Report(Exception e)
        {
            var at = new System.Diagnostics.StackTrace(e).GetFrames().Select(f => f.GetMethod()).FirstOrDefault(x => x != null && x.DeclaringType?.Assembly != typeof(Engine).Assembly);
            Engine.Record($"exception: {e.GetType().Name}: {e.Message} at {at?.DeclaringType?.Name}.{at?.Name}");
        }
    }

    /// <summary>Instantiate: copies an object with its children, components and their serialized fields, and points
    /// references into the copied hierarchy at the copies.</summary>
    internal static class Cloner
    {
        internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject
                ?? throw new ArgumentException("Instantiate takes a GameObject or a Component", nameof(original));
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            foreach (var (from, to) in map.Where(p => p.Key is Component).ToList())
                CopyFields((Component)from, (Component)to, map);
            // The copies get only Awake here. Unity also sends OnEnable right after Awake to each
            // enabled script of an active copy.
            Engine.AwakeTree(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (source.transform is RectTransform) map[source.transform] = copy.transform.ToRect();
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null) { copy.transform.parentTransform = parent; parent.children.Add(copy.transform); }
            foreach (var c in source.components.Skip(1))
            {
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(made);
                map[c] = made;
            }
            foreach (var child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Transform) return;
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        /// <summary>
        /// Only arrays get a fresh copy here. A List or an instance of a serializable class held in
        /// a field ends up shared by the original and the copy, whereas Unity's Instantiate gives
        /// the copy its own copy of serialized lists and class fields.
        /// </summary>
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (value is Array array)
            {
                var copied = (Array)array.Clone();
                for (int i = 0; i < copied.Length; i++) copied.SetValue(Remap(copied.GetValue(i), map), i);
                return copied;
            }
            return value;
        }
    }
}
