// Stand-in for the Unity engine (UnityEngine), which is not available here:
// the player loop a Unity player runs (scene loading, Awake/OnEnable/Start/Update/OnDisable,
// coroutines, Invoke, SendMessage, Destroy at the end of the frame). Hosts and tests drive it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        static int loadDepth;
        static List<Component> pending = new List<Component>();
        static List<Component> loading = new List<Component>();
        static List<GameObject> objects = new List<GameObject>();
        static List<Component> live = new List<Component>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static List<(Object target, float at)> destroys = new List<(Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<(string name, AsyncOperation op)> sceneLoads = new List<(string, AsyncOperation)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Exceptions thrown by game code during the loop (Unity logs them and goes on).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Starts a fresh player: every object, coroutine, scene and setting is dropped.</summary>
        public static void Reset(string persistentDataPath = null)
        {
            foreach (var go in objects.ToArray()) Kill(go);
            loadDepth = 0;
            pending.Clear(); loading.Clear(); objects.Clear(); live.Clear(); coroutines.Clear();
            invokes.Clear(); destroys.Clear(); scenes.Clear(); sceneLoads.Clear(); Exceptions.Clear();
            Time.Reset();
            Input.Reset();
            Application.Reset(persistentDataPath);
            PlayerPrefs.Reload();
            Resources.Clear();
            AssetBundle.Clear();
            RenderTexture.active = null;
            EventSystems.EventSystem.UnderPointer.Clear();
        }

        /// <summary>Runs every [RuntimeInitializeOnLoadMethod] in the given assemblies, as the player does at start.</summary>
        public static void RunInitializeMethods(params Assembly[] assemblies)
        {
            foreach (var assembly in assemblies)
                foreach (var type in assembly.GetTypes())
                    foreach (var m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)) && m.GetParameters().Length == 0)
                            m.Invoke(null, null);
        }

        /// <summary>Makes a scene loadable by name: the builder creates its objects (the scene file of a Unity project).</summary>
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Scene stand-in: makes an object a prefab asset (never alive itself; Instantiate makes live copies).</summary>
        public static GameObject MarkAsset(GameObject root)
        {
            Cloner.MarkAsset(root);
            return root;
        }

        /// <summary>Loads a scene at once (the first scene of the player); later loads go through SceneManager.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build)) throw new ArgumentException("Scene '" + name + "' is not registered.");
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroy && !go.isAsset) DestroyNow(go);
            BeginLoad();
            try { build(); }
            finally { EndLoad(true); }
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            var op = new AsyncOperation();
            sceneLoads.Add((name, op));
            return op;
        }

        /// <summary>Runs one frame: scene loads, Start, Update, Invoke, coroutines, then the frame's Destroy calls.</summary>
        public static void Step()
        {
            Time.Advance();
            Input.BeginFrame();
            foreach (var (name, op) in sceneLoads.ToArray())
            {
                sceneLoads.Remove((name, op));
                LoadScene(name);
                op.isDone = true;
            }
            var snapshot = live.OfType<MonoBehaviour>().ToArray();
            foreach (var mb in snapshot)
                if (!mb.started && Runs(mb)) { mb.started = true; Call(mb, "Start"); }
            foreach (var mb in snapshot)
                if (mb.started && Runs(mb)) Call(mb, "Update");
            foreach (var item in invokes.ToArray())
            {
                if (item.at > Time.time) continue;
                invokes.Remove(item);
                if (item.target) Call(item.target, item.method);
            }
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.lastFrame != Time.frameCount && Ready(c)) Advance(c);
            foreach (var item in destroys.ToArray())
            {
                if (item.at > Time.time) continue;
                destroys.Remove(item);
                DestroyNow(item.target);
            }
            live.RemoveAll(c => c.destroyed);
            objects.RemoveAll(o => o.destroyed);
            Input.EndFrame();
        }

        /// <summary>Steps frames until the condition holds; false if it did not within maxFrames.</summary>
        public static bool StepUntil(Func<bool> condition, int maxFrames = 3000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Step();
            }
            return condition();
        }

        /// <summary>The phone pauses or resumes the app: OnApplicationPause(paused) on every live script.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (var mb in live.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnApplicationPause", paused, true);
        }

        /// <summary>Every live component of a type on an active object (what a host looks at).</summary>
        public static IEnumerable<T> FindAll<T>() where T : Component =>
            live.OfType<T>().Where(c => !c.destroyed && c.gameObject.activeInHierarchy).ToArray();

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        // ---- object life ----

        internal static void BeginLoad() => loadDepth++;

        internal static void EndLoad(bool fillBlanks)
        {
            if (--loadDepth > 0) return;
            var batch = pending;
            pending = new List<Component>();
            if (fillBlanks) Blanks.Fill(batch);
            loading.AddRange(batch);
            try { foreach (var c in batch) Born(c); }
            finally { foreach (var c in batch) loading.Remove(c); }
        }

        internal static void Created(GameObject go) => objects.Add(go);

        internal static void ComponentAdded(Component c)
        {
            if (loadDepth > 0) pending.Add(c);
            else Born(c);
        }

        static void Born(Component c)
        {
            if (c.destroyed || c.born || c.gameObject.isAsset) return;
            c.born = true;
            live.Add(c);
            if (c is MonoBehaviour mb && mb.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
            StopCoroutines(mb);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            Walk(go, now);
        }

        static void Walk(GameObject go, bool activate)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.born && !mb.destroyed)
                {
                    if (activate) Wake(mb); else Sleep(mb);
                }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.active) Walk(child.gameObject, activate);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.born || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) Wake(mb);
            else if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
        }

        internal static void QueueDestroy(Object target, float t) => destroys.Add((target, Time.time + t));

        /// <summary>
        /// No OnDestroy message is sent when a component or GameObject is destroyed here. Only
        /// OnDisable is sent, to scripts whose OnEnable ran. Unity also calls OnDestroy on scripts
        /// that had been active.
        /// </summary>
        static void DestroyNow(Object target)
        {
            if (!target) return;
            switch (target)
            {
                case GameObject go:
                    if (go.activeInHierarchy) Walk(go, false);
                    go.transform.parentTransform?.children.Remove(go.transform);
                    go.transform.parentTransform = null;
                    Kill(go);
                    break;
                case Component c:
                    if (c is MonoBehaviour mb) Sleep(mb);
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                    break;
                default:
                    target.destroyed = true;
                    break;
            }
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) StopCoroutines(mb);
            }
            foreach (var child in go.transform.children) Kill(child.gameObject);
        }

        internal static Object FindObjectOfType(Type type)
        {
            foreach (var list in new[] { live, loading, pending })
                foreach (var c in list)
                    if (type.IsInstanceOfType(c) && !c.destroyed && !c.gameObject.isAsset && c.gameObject.activeInHierarchy) return c;
            return null;
        }

        // ---- calls by name ----

        static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            return methods[(type, name, args)] = found;
        }

        static bool Call(MonoBehaviour mb, string name, object arg = null, bool withArg = false)
        {
            var m = Find(mb.GetType(), name, withArg ? 1 : 0);
            if (m == null) return false;
            try
            {
                var result = m.Invoke(mb, withArg ? new[] { arg } : null);
                // Any message that returns IEnumerator, Awake and Update included, is started as a
                // coroutine here, while Unity refuses Awake and Update as coroutines.
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static void Send(GameObject go, string method, object arg, SendMessageOptions options, bool broadcast)
        {
            bool received = false;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) received |= Call(mb, method, arg, arg != null);
            if (!received && !broadcast && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
            if (broadcast)
                foreach (var child in go.transform.children.ToArray())
                    if (child.gameObject.activeInHierarchy) Send(child.gameObject, method, arg, options, true);
        }

        internal static void Invoke(MonoBehaviour mb, string method, float time) => invokes.Add((mb, method, Time.time + time));

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner?.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var c in coroutines.ToArray())
                if (c.owner == owner && c.routine == routine) Stop(c);
        }

        internal static void StopCoroutine(Coroutine c) { if (c != null) Stop(c); }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines.ToArray())
                if (ReferenceEquals(c.owner, owner)) Stop(c);
        }

        static void Stop(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case null: return true;
                case WaitForSeconds w: return Time.time >= c.resumeAt - 0.0001f;
                case WaitWhile w: return !w.predicate();
                case Coroutine child: return child.done;
                case AsyncOperation op: return op.isDone;
                case WWW www: return www.isDone;
                default: return true;
            }
        }

        static void Advance(Coroutine c)
        {
            c.lastFrame = Time.frameCount;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (c.done) return;
            if (!more) { Finish(c); return; }
            c.wait = c.routine.Current;
            if (c.wait is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
            else if (c.wait is IEnumerator nested && c.wait is not WaitWhile) c.wait = StartCoroutine(c.owner, nested);
            if (c.wait is Coroutine child && !child.done) child.waiters.Add(c);
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
            foreach (var waiter in c.waiters)
                if (!waiter.done && ReferenceEquals(waiter.wait, c) && waiter.owner && waiter.owner.gameObject.activeInHierarchy)
                    Advance(waiter);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float resumeAt;
        internal int lastFrame;
        internal bool done;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitWhile : IEnumerator
    {
        internal readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public object Current => null;
        public bool MoveNext() => predicate();
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress jumps straight from 0 to 1 when the load is done, unlike Unity, where a scene
        /// load reports intermediate values while it runs.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
    }

    /// <summary>Blank placeholders in the empty engine-type fields of a loaded scene, as if the scene had wired them.</summary>
    static class Blanks
    {
        static readonly Assembly engine = typeof(Object).Assembly;

        public static void Fill(List<Component> batch)
        {
            foreach (var c in batch.ToArray())
            {
                if (c.GetType().Assembly == engine || c.destroyed) continue;
                foreach (var f in Cloner.SerializedFields(c.GetType()))
                {
                    if (f.DeclaringType.Assembly == engine) continue;
                    var type = f.FieldType;
                    if (Engine(type))
                    {
                        if (f.GetValue(c) == null) f.SetValue(c, Make(type, f.Name, c.gameObject));
                    }
                    else if (type.IsArray && Engine(type.GetElementType()) && f.GetValue(c) is Array array)
                    {
                        for (int i = 0; i < array.Length; i++)
                            if (array.GetValue(i) == null) array.SetValue(Make(type.GetElementType(), f.Name + i, c.gameObject), i);
                    }
                }
            }
        }

        static bool Engine(Type t) => typeof(Object).IsAssignableFrom(t) && t.Assembly == engine && !t.IsAbstract && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);

        static Object Make(Type type, string name, GameObject owner)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name);
                go.transform.SetParent(owner.transform, false);
                if (type == typeof(GameObject)) return go;
                if (type == typeof(Transform)) return go.transform;
                return go.AddComponent(type);
            }
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }
    }
}
