// Stand-in for the Unity player: the object registry, the player loop on simulated time (Awake,
// OnEnable, Start, FixedUpdate, Update, coroutines, Invoke, LateUpdate, scene loads, Destroy at
// the end of the frame) and the main thread's SynchronizationContext. `Host` is the host
// program's handle on it (the start and the tests), not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>Simulated length of one frame, in seconds.</summary>
        public const float FrameTime = 1f / 60f;
        /// <summary>Build settings: scene names by build index.</summary>
        public static List<string> BuildScenes = new List<string> { "SplashScene", "_Home", "_Game" };
        /// <summary>What each scene would hold: run when the scene loads, to create its objects.</summary>
        public static Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
        /// <summary>Exceptions thrown by game code inside the loop (Unity logs them and goes on).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static readonly List<string> OpenedURLs = new List<string>();
        public static bool QuitRequested;

        internal static readonly List<GameObject> GameObjects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly HashSet<Behaviour> awoken = new HashSet<Behaviour>(), started = new HashSet<Behaviour>();
        static List<Component> loading;
        static readonly List<(Object target, float time)> destroyQueue = new List<(Object, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static MainThreadContext context;
        internal static int requestsInFlight;

        class InvokeEntry { public MonoBehaviour target; public string method; public float time, repeat; }

        /// <summary>Starts a fresh player: no objects, time 0, the first build scene active.</summary>
        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject go in GameObjects.ToList()) DestroyNow(go);
            GameObjects.Clear(); behaviours.Clear(); awoken.Clear(); started.Clear();
            destroyQueue.Clear(); coroutines.Clear(); invokes.Clear(); Exceptions.Clear(); OpenedURLs.Clear();
            QuitRequested = false;
            loading = null;
            Time.Reset();
            Screen.Reset(); Input.Reset();
            Application.persistentDataPath = persistentDataPath;
            Directory.CreateDirectory(persistentDataPath);
            PlayerPrefs.Load();
            SceneManagement.SceneManager.Reset(BuildScenes[0]);
            context = new MainThreadContext(Thread.CurrentThread);
            SynchronizationContext.SetSynchronizationContext(context);
        }

        /// <summary>
        /// Creates objects as loading a scene does: components added inside get Awake and OnEnable
        /// after `create` returns, in DefaultExecutionOrder order.
        /// </summary>
        public static void Load(Action create)
        {
            var outer = loading;
            loading = new List<Component>();
            var batch = loading;
            try { create(); }
            finally { loading = outer; }
            foreach (Behaviour b in batch.OfType<Behaviour>().OrderBy(ExecutionOrder).ToList())
            {
                if (!b.destroyed && b.gameObject.activeInHierarchy) Wake(b);
            }
        }

        /// <summary>
        /// What loading a component's scene does for its serialized fields: each public or
        /// [SerializeField] field (not [HideInInspector]) of an engine type that is still null gets a blank object,
        /// and a string that is still null gets "", as Unity loads it.
        /// </summary>
        public static T Fill<T>(T component) where T : Object
        {
            for (Type t = component.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector)) || f.GetValue(component) != null) continue;
                    object blank = f.FieldType == typeof(string) ? "" : Blank(f.FieldType, f.Name);
                    if (blank != null) f.SetValue(component, blank);
                }
            }
            return component;
        }

        static object Blank(Type type, string name)
        {
            if (type.Assembly != typeof(Object).Assembly) return null;
            if (type == typeof(GameObject)) return new GameObject(name);
            if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) return new GameObject(name).AddComponent(type);
            if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var o = (Object)Activator.CreateInstance(type);
                o.name = name;
                return o;
            }
            return null;
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Step()
        {
            // Unlike Unity's player loop, which never holds a frame for outstanding requests, a
            // frame here first blocks the calling thread for up to ten real seconds while requests
            // are counted in flight and nothing is queued, so simulated time does not pass while a
            // reply is pending.
            if (requestsInFlight > 0) context.WaitForWork(TimeSpan.FromSeconds(10));
            Time.Advance(FrameTime);
            Drain();
            StartNew();
            // FixedUpdate runs exactly once per Step, whatever fixedDeltaTime and timeScale are;
            // Unity runs it as many times as fixed steps fit in the elapsed game time, and not at
            // all while timeScale is 0.
            Each("FixedUpdate");
            Each("Update");
            RunInvokes();
            RunCoroutines();
            Drain();
            Each("LateUpdate");
            SceneManagement.SceneManager.ProcessLoads();
            ProcessDestroys();
        }

        static void StartNew()
        {
            foreach (Behaviour b in Live().Where(b => !started.Contains(b)).ToList())
            {
                if (!b.isActiveAndEnabled || !awoken.Contains(b)) continue;
                started.Add(b);
                object result = Message(b, "Start", null);
                if (result is IEnumerator routine && b is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
        }

        /// <summary>Runs frames until `done` holds or `maxSeconds` of simulated time pass.</summary>
        public static bool RunUntil(Func<bool> done, float maxSeconds = 60f)
        {
            float end = Time.time + maxSeconds;
            while (!done())
            {
                if (Time.time >= end) return false;
                Step();
            }
            return true;
        }

        public static void RunFor(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end) Step();
        }

        static IEnumerable<Behaviour> Live() => behaviours.Where(b => !b.destroyed && b.isActiveAndEnabled);

        static void Each(string message)
        {
            foreach (Behaviour b in Live().ToList())
            {
                if (!b.destroyed && b.isActiveAndEnabled && started.Contains(b)) Message(b, message, null);
            }
        }

        static void Drain()
        {
            for (int i = 0; i < 10000 && context.TryRun(); i++) { }
        }

        /// <summary>
        /// Posts to the loop of the player running now: what it posts after a Host.Reset (a late
        /// reply) is never run in the next player.
        /// </summary>
        internal static Action<Action> Poster()
        {
            MainThreadContext to = context;
            return action => to.Post(_ => action(), null);
        }

        static int ExecutionOrder(Component c) =>
            c.GetType().GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0;

        // ---- registry and messages

        internal static void Register(GameObject go) => GameObjects.Add(go);

        internal static void Added(Component c)
        {
            if (!(c is Behaviour b)) return;
            int order = ExecutionOrder(b);
            int index = behaviours.FindIndex(x => ExecutionOrder(x) > order);
            if (index < 0) behaviours.Add(b); else behaviours.Insert(index, b);
            if (loading != null) loading.Add(b);
            else if (b.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(Behaviour b)
        {
            if (!awoken.Contains(b))
            {
                awoken.Add(b);
                Message(b, "Awake", null);
            }
            if (!b.destroyed && b.isActiveAndEnabled) Message(b, "OnEnable", null);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToList())
            {
                if (!(c is Behaviour b) || b.destroyed) continue;
                if (active) { if (loading == null) Wake(b); else if (!loading.Contains(b)) loading.Add(b); }
                else
                {
                    if (b is MonoBehaviour mb) StopCoroutines(mb);
                    if (b.enabled && awoken.Contains(b)) Message(b, "OnDisable", null);
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, active);
            }
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (enabled) Wake(b);
            else if (awoken.Contains(b)) Message(b, "OnDisable", null);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a message method by name, as the engine does; returns its result.</summary>
        internal static object Message(Object target, string name, object argument)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition);
                }
                methods[(type, name)] = method;
            }
            if (method == null) return null;
            try
            {
                object[] args = method.GetParameters().Length == 0 ? null : new[] { argument };
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (GameObject go in GameObjects.ToList())
            {
                if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components)
                {
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
                }
            }
        }

        // ---- destroy

        internal static void ScheduleDestroy(Object obj, float delay) => destroyQueue.Add((obj, Time.time + delay));

        static void ProcessDestroys()
        {
            var due = destroyQueue.Where(d => d.time <= Time.time).ToList();
            destroyQueue.RemoveAll(d => d.time <= Time.time);
            foreach (var d in due) DestroyNow(d.target);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToList()) DestroyComponent(c, active);
                go.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                GameObjects.Remove(go);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c is Behaviour b)
            {
                if (b is MonoBehaviour mb) { StopCoroutines(mb); CancelInvoke(mb, null); }
                if (active && b.enabled && awoken.Contains(b)) Message(b, "OnDisable", null);
                if (awoken.Contains(b)) Message(b, "OnDestroy", null);
                behaviours.Remove(b);
            }
            c.destroyed = true;
        }

        // ---- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            // The routine starts even when the owner's GameObject is inactive, where Unity refuses
            // to start it and logs an error instead.
            if (routine == null) return null;
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine co, IEnumerator routine, string name = null)
        {
            // A name stops any of the owner's coroutines whose routine's type name contains that
            // name in angle brackets, however the coroutine was started; Unity's
            // StopCoroutine(string) stops only coroutines that were started by name.
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner &&
                         (c == co || c.root == routine || (name != null && c.root.GetType().Name.Contains("<" + name + ">")))).ToList())
            {
                c.done = true;
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner)) c.done = true;
            coroutines.RemoveAll(c => c.done);
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!co.done && Ready(co.wait)) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static bool Ready(object wait)
        {
            switch (wait)
            {
                case null: return true;
                case WaitForSeconds w: return Time.time >= w.until;
                case WaitForSecondsRealtime w: return Time.realtimeSinceStartup >= w.until;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                // WaitForEndOfFrame and WaitForFixedUpdate land here. The coroutine resumes in the
                // next frame's coroutine pass, after Update. Unity resumes them at the end of the
                // same frame, or after a physics step.
                default: return true;
            }
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.owner.destroyed) { co.done = true; return; }
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (current is WaitForSeconds w) w.until = Time.time + w.seconds;
                if (current is WaitForSecondsRealtime r) r.until = Time.realtimeSinceStartup + r.seconds;
                co.wait = current;
                return;
            }
        }

        // ---- Invoke

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat) =>
            invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + delay, repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour target, string method) =>
            invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));

        internal static bool IsInvoking(MonoBehaviour target, string method) =>
            invokes.Any(i => i.target == target && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.Where(i => i.time <= Time.time).ToList())
            {
                if (entry.repeat > 0) entry.time += entry.repeat; else invokes.Remove(entry);
                if (!entry.target.destroyed) Message(entry.target, entry.method, null);
            }
        }

        // ---- scenes

        /// <summary>Destroys the active scene's objects (not the DontDestroyOnLoad ones) and builds the next.</summary>
        internal static void SwitchScene(string sceneName)
        {
            foreach (GameObject go in GameObjects.Where(g => g.transform.parent == null && !g.persistent).ToList()) DestroyNow(go);
            destroyQueue.RemoveAll(d => d.target.destroyed);
            Time.timeSinceLevelLoad = 0;
            if (!SceneBuilders.TryGetValue(sceneName, out Action build)) return;
            Load(build);
            // The new scene's Start runs before any reply can reach it, as in the engine.
            StartNew();
        }

        // ---- Instantiate

        internal static Object Clone(Object original, Transform parent)
        {
            if (original is GameObject go) return CloneTree(go, parent);
            if (original is Component c)
            {
                GameObject copy = CloneTree(c.gameObject, parent);
                return copy.components[c.gameObject.components.IndexOf(c)];
            }
            var clone = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, clone, new Dictionary<Object, Object>());
            clone.name = original.name + "(Clone)";
            return clone;
        }

        static GameObject CloneTree(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Load(() =>
            {
                copy = CopyObject(original, parent, map);
                copy.name = original.name + "(Clone)";
                foreach (var pair in map.ToList())
                {
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
                }
            });
            return copy;
        }

        static GameObject CopyObject(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            if (original.transform is RectTransform from && copy.transform is RectTransform to)
            {
                to.sizeDelta = from.sizeDelta; to.anchorMin = from.anchorMin; to.anchorMax = from.anchorMax; to.pivot = from.pivot;
            }
            foreach (Component c in original.components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in original.transform.children.ToList()) CopyObject(child.gameObject, copy.transform, map);
            foreach (Component c in copy.components.Skip(1).ToList()) Added(c);
            return copy;
        }

        /// <summary>
        /// Every instance field is copied, including private fields that are not serialized, so a
        /// clone here carries state that Unity's Instantiate, which copies only serialized fields,
        /// would not.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "owner" && t == typeof(Component)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            // Each copy gets its own events, starting with the listeners the original holds.
            if (value is Events.UnityEventBase)
            {
                object events = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, events, map);
                return events;
            }
            if (value is IList list && value.GetType().IsGenericType && !(value is Array))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        /// <summary>The main thread's SynchronizationContext: continuations run inside the loop.</summary>
        sealed class MainThreadContext : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback, object)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();
            readonly SemaphoreSlim signal = new SemaphoreSlim(0);
            readonly Thread thread;
            public MainThreadContext(Thread thread) { this.thread = thread; }

            public override void Post(SendOrPostCallback d, object state)
            {
                queue.Enqueue((d, state));
                signal.Release();
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (Thread.CurrentThread == thread) d(state);
                else
                {
                    using var done = new ManualResetEventSlim();
                    Post(s => { d(s); done.Set(); }, state);
                    done.Wait();
                }
            }

            public void WaitForWork(TimeSpan timeout)
            {
                DateTime end = DateTime.UtcNow + timeout;
                while (queue.IsEmpty && requestsInFlight > 0 && DateTime.UtcNow < end) signal.Wait(TimeSpan.FromMilliseconds(50));
            }

            public bool TryRun()
            {
                if (!queue.TryDequeue(out var item)) return false;
                try { item.Item1(item.Item2); }
                catch (Exception e) { Report(e); }
                return true;
            }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal bool done;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; root = routine; stack.Push(routine); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        internal readonly float seconds;
        internal float until;
        public WaitForSecondsRealtime(float time) { seconds = time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < until;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public static partial class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = Host.FrameTime;
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// This follows simulated unscaled time, which moves forward by FrameTime on each Step, not
        /// the wall clock that Unity's realtimeSinceStartup reads.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; private set; }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = timeSinceLevelLoad = 0;
            timeScale = 1f;
            frameCount = 0;
        }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            frameCount++;
        }
    }
}
