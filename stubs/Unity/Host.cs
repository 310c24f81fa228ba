// Stand-in for the Unity player loop: the host's frame loop (Host), lifecycle calls, messages,
// coroutines, Invoke, deferred Destroy, Instantiate and scene loading. It is the host, not the
// game: it has no feature of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Plays the Unity player loop in test-driven steps: a caller resets the statics, builds or
    /// registers scenes, then calls Step or Run, and each Frame advances time by the fixed
    /// FrameTime rather than real time. Lifecycle calls, messages, coroutines, Invoke, deferred
    /// destruction, Instantiate and pending scene loads all hang off that one frame loop. Methods
    /// are found by reflection and cached per type, name and argument count, and exceptions they
    /// throw are logged into Errors instead of escaping.
    /// </summary>
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> startQueue = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly Dictionary<Object, float> destroyQueue = new Dictionary<Object, float>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static int loading;
        static float fixedAccumulator;
        static string pendingScene;

        /// <summary>Every error and exception logged since the last Reset.</summary>
        public static readonly List<string> Errors = new List<string>();
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }
        public static string ActiveScene { get; private set; } = "";
        /// <summary>Length of one frame in seconds (unscaled).</summary>
        public static float FrameTime = 0.02f;
        public static event Action OnReset;

        /// <summary>Clears the scene and every static the stand-in keeps.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) go.destroyed = true;
            foreach (var go in objects) foreach (var c in go.components) c.destroyed = true;
            objects.Clear(); startQueue.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            sceneBuilders.Clear(); sceneOrder.Clear(); Errors.Clear();
            loading = 0; fixedAccumulator = 0; pendingScene = null; ActiveScene = ""; QuitRequested = false;
            FrameTime = 0.02f;
            Time.ResetAll();
            Physics2D.ResetAll();
            Animator.ResetAll();
            Renderer.ResetAll();
            Resources.ResetAll();
            LayerMask.ResetAll();
            Input.ResetAll();
            InputSystem.InputSystem.ResetAll();
            Random.Seed(1);
            OnReset?.Invoke();
        }

        /// <summary>Builds objects as a scene load would: Awake and OnEnable run after build returns.</summary>
        public static void Scene(Action build)
        {
            loading++;
            try { build(); }
            finally { loading--; }
            if (loading == 0)
                foreach (var go in objects.ToArray()) foreach (var c in go.components.ToArray()) Sync(c);
        }
        public static T Scene<T>(Func<T> build) { T result = default; Scene(() => { result = build(); }); return result; }

        public static void RegisterScene(string name, Action build) { sceneBuilders[name] = build; if (!sceneOrder.Contains(name)) sceneOrder.Add(name); }
        /// <summary>Loads a registered scene now (the host's own start).</summary>
        public static void LoadScene(string name)
        {
            foreach (var go in objects.Where(g => g.transform.parentT == null && !g.keepOnLoad && !g.isAsset).ToArray()) DestroyNow(go);
            if (!sceneBuilders.TryGetValue(name, out var build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            ActiveScene = name;
            Scene(build);
        }
        internal static void RequestScene(string name) => pendingScene = name;
        internal static void RequestScene(int index)
        {
            if (index >= 0 && index < sceneOrder.Count) pendingScene = sceneOrder[index];
            else Debug.LogError("Scene with build index " + index + " couldn't be loaded");
        }
        internal static int SceneIndex(string name) => sceneOrder.IndexOf(name);

        /// <summary>A prefab asset: not in the scene and never updated; Instantiate gives live copies.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { isAsset = true };

        public static void SetLayerName(int layer, string name) => LayerMask.SetName(layer, name);

        /// <summary>Steps frames of FrameTime each.</summary>
        public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Frame(); }
        /// <summary>Steps frames until the given seconds of unscaled time have passed.</summary>
        public static void Run(float seconds) => Step(Mathf.Max(1, (int)System.Math.Round(seconds / FrameTime)));

        static void Frame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameTime;
            Time.unscaledTime += FrameTime;
            RunStarts();
            fixedAccumulator += FrameTime * Time.timeScale;
            // Runs as many fixed steps as the accumulated time allows, with no limit per frame.
            // Unity caps how much time one frame can feed into fixed steps through
            // Time.maximumDeltaTime.
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                // Time.time only moves here, in whole fixed steps, so Update, LateUpdate, Invoke
                // and WaitForSeconds all see the time of the last fixed step. In Unity, Time.time
                // during Update is the frame's own time and equals fixedTime only inside
                // FixedUpdate.
                Time.time += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Time.fixedTime = Time.time;
                Call("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                RunCoroutines(true);
                RunStarts();
            }
            // With the default FrameTime of 0.02 and a timeScale of 1, this gives Update the same
            // deltaTime as FixedUpdate. That holds only if fixedDeltaTime is also 0.02.
            Time.deltaTime = FrameTime * Time.timeScale;
            Call("Update");
            RunInvokes();
            RunCoroutines(false);
            Animator.StepAll(Time.deltaTime);
            Call("LateUpdate");
            Renderer.UpdateVisibility();
            foreach (var pair in destroyQueue.Where(p => p.Value <= Time.time + 1e-5f).ToArray())
            {
                destroyQueue.Remove(pair.Key);
                DestroyNow(pair.Key);
            }
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
        }

        static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                var batch = startQueue.ToArray();
                startQueue.Clear();
                foreach (var c in batch)
                {
                    if (c.started || c.destroyed || !c.enableCalled) continue;
                    c.started = true;
                    var m = FindMethod(c.GetType(), "Start", 0);
                    if (m == null) continue;
                    object r = SafeInvoke(m, c, null);
                    if (r is IEnumerator e) StartCoroutine((MonoBehaviour)c, e, "Start");
                }
            }
        }

        static void Call(string method)
        {
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || !mb.started || !mb.enableCalled || c.destroyed) continue;
                    var m = FindMethod(c.GetType(), method, 0);
                    if (m != null) SafeInvoke(m, c, null);
                }
            }
        }

        internal static object SafeInvoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        // ---- registry and lifecycle -------------------------------------------------------

        internal static void Register(GameObject go) => objects.Add(go);
        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed);
        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { yield return go; continue; }
                foreach (var c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        /// <summary>Brings one component's Awake / OnEnable / OnDisable up to date with its state.</summary>
        internal static void Sync(Component c)
        {
            if (loading > 0 || c.destroyed) return;
            bool active = c.gameObject.activeInHierarchy;
            if (active && !c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour) Invoke0(c, "Awake");
            }
            if (c.destroyed) return;
            active = c.gameObject.activeInHierarchy;
            bool on = active && c.IsEnabledForLifecycle;
            if (on && !c.enableCalled)
            {
                c.enableCalled = true;
                if (c is MonoBehaviour) Invoke0(c, "OnEnable");
                if (!c.started) startQueue.Add(c);
            }
            else if (!on && c.enableCalled)
            {
                c.enableCalled = false;
                if (c is MonoBehaviour) Invoke0(c, "OnDisable");
            }
            if (!active && c is MonoBehaviour mb) StopCoroutines(mb, co => true);
        }
        internal static void SyncTree(GameObject go, bool wasActive)
        {
            if (loading > 0 || wasActive == go.activeInHierarchy) return;
            foreach (var g in go.Tree(true).ToArray())
                foreach (var c in g.components.ToArray()) Sync(c);
        }
        static void Invoke0(Component c, string name)
        {
            var m = FindMethod(c.GetType(), name, 0);
            if (m != null) SafeInvoke(m, c, null);
        }

        internal static void ApplySerializedDefaults(object o)
        {
            foreach (var f in SerializedFields(o.GetType()))
            {
                if (f.GetValue(o) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(o, "");
                else if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(t));
                else if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t.IsSerializable && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    var inner = Activator.CreateInstance(t);
                    ApplySerializedDefaults(inner);
                    f.SetValue(o, inner);
                }
            }
        }
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly)
                        yield return f;
        }

        // ---- messages ---------------------------------------------------------------------

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methodCache.TryGetValue(key, out var found)) return found;
            for (Type t = type; t != null && found == null && t != typeof(Object); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethod);
            return methodCache[key] = found;
        }
        internal static MethodInfo FindMethod(Type type, string name, bool withValue)
            => (withValue ? FindMethod(type, name, 1) : null) ?? FindMethod(type, name, 0);

        internal static object Convert(object value, Type target)
        {
            if (value == null) return target.IsValueType ? Activator.CreateInstance(target) : null;
            if (target.IsInstanceOfType(value)) return value;
            if (value is Vector2 v2 && target == typeof(Vector3)) return (Vector3)v2;
            if (value is Vector3 v3 && target == typeof(Vector2)) return (Vector2)v3;
            if ((target == typeof(int) || target == typeof(long)) && (value is float || value is double))
                return System.Convert.ChangeType(System.Math.Truncate(System.Convert.ToDouble(value)), target);
            return System.Convert.ChangeType(value, target);
        }

        /// <summary>Calls the named method on every MonoBehaviour of go; true when one received it.</summary>
        internal static bool Deliver(GameObject go, string method, object value, bool hasValue)
        {
            bool received = false;
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                var m = FindMethod(c.GetType(), method, hasValue);
                if (m == null) continue;
                received = true;
                object[] args = null;
                if (m.GetParameters().Length == 1)
                {
                    try { args = new[] { Convert(value, m.GetParameters()[0].ParameterType) }; }
                    catch (Exception ex) when (ex is InvalidCastException || ex is FormatException) { Debug.LogError("Failed to call function " + method + " of class " + c.GetType().Name); continue; }
                }
                object r = SafeInvoke(m, c, args);
                if (r is IEnumerator e) StartCoroutine(mb, e, method);
            }
            return received;
        }

        // ---- coroutines and Invoke --------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine, methodName = name };
            co.stack.Push(routine);
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var co in coroutines.Where(c => c.owner == (object)owner && which(c)).ToArray()) { co.done = true; coroutines.Remove(co); }
        }
        static void Advance(Coroutine co)
        {
            co.waitFixed = false; co.resumeAt = -1; co.waitFor = null;
            while (co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (co.done) return;
                if (!moved) { co.stack.Pop(); continue; }
                switch (top.Current)
                {
                    case WaitForSeconds w: co.resumeAt = Time.time + w.seconds; return;
                    case WaitForFixedUpdate _: co.waitFixed = true; return;
                    case Coroutine other: co.waitFor = other; return;
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    default: co.readyFrame = Time.frameCount + 1; return;
                }
            }
            co.done = true;
        }
        static void RunCoroutines(bool fixedPhase)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
                bool ready = fixedPhase ? co.waitFixed
                    : !co.waitFixed && (co.waitFor != null ? co.waitFor.done
                        : co.resumeAt >= 0 ? Time.time + 1e-5f >= co.resumeAt : Time.frameCount >= co.readyFrame);
                if (!ready) continue;
                Advance(co);
                if (co.done) coroutines.Remove(co);
            }
        }

        class InvokeEntry { public MonoBehaviour owner; public string method; public float at, repeat; }
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
            => invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour owner, string method)
            => invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour owner, string method) => invokes.Any(i => i.owner == (object)owner && i.method == method);
        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.at > Time.time + 1e-5f || !i.owner.gameObject.activeInHierarchy) continue;
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                var m = FindMethod(i.owner.GetType(), i.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else SafeInvoke(m, i.owner, null);
            }
        }

        // ---- destroy ----------------------------------------------------------------------

        internal static void QueueDestroy(Object obj, float t)
        {
            if (obj == null) return;
            float at = Time.time + t;
            if (!destroyQueue.TryGetValue(obj, out var old) || at < old) destroyQueue[obj] = at;
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is Component comp && !(obj is Transform)) { DestroyComponent(comp); comp.gameObject.components.Remove(comp); return; }
            var go = obj as GameObject ?? (obj as Transform)?.gameObject;
            if (go == null) { obj.destroyed = true; return; }
            foreach (var g in go.Tree(true).Reverse().ToArray())
            {
                foreach (var c in g.components.ToArray()) DestroyComponent(c);
                g.destroyed = true;
                g.transform.destroyed = true;
                objects.Remove(g);
            }
            go.transform.parentT?.children.Remove(go.transform);
        }
        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c.enableCalled) { c.enableCalled = false; if (c is MonoBehaviour) Invoke0(c, "OnDisable"); }
            if (c.awoken && c is MonoBehaviour) Invoke0(c, "OnDestroy");
            c.OnDestroyInternal();
            c.destroyed = true;
        }

        // ---- Instantiate ------------------------------------------------------------------

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Other Objects, such as a ScriptableObject, are copied with MemberwiseClone. Their
            // arrays, lists and nested serialized class instances therefore stay shared with the
            // original. Unity instead copies their serialized data into a new, separate instance.
            if (source == null) return (T)original.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);

            var map = new Dictionary<object, object>();
            var pairs = new List<(Component src, Component dst)>();
            GameObject CloneTree(GameObject src, Transform newParent)
            {
                var copy = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeField = src.activeField };
                map[src] = copy; map[src.transform] = copy.transform;
                copy.transform.localPosition = src.transform.localPosition;
                copy.transform.localRotation = src.transform.localRotation;
                copy.transform.localScale = src.transform.localScale;
                if (newParent != null) { copy.transform.parentT = newParent; newParent.children.Add(copy.transform); }
                foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
                {
                    Component d;
                    if (c is MonoBehaviour) { d = (Component)Activator.CreateInstance(c.GetType(), true); }
                    else d = c.CloneRaw();
                    d.Attach(copy); d.awoken = d.enableCalled = d.started = false; d.destroyed = false;
                    copy.components.Add(d);
                    map[c] = d;
                    pairs.Add((c, d));
                }
                foreach (var child in src.transform.children.ToArray()) CloneTree(child.gameObject, copy.transform);
                return copy;
            }
            bool wasLoading = loading > 0;
            loading++;
            GameObject root;
            try
            {
                root = CloneTree(source, null);
                root.name = source.name + "(Clone)";
                object Remap(object o) => o != null && map.TryGetValue(o, out var m) ? m : o;
                foreach (var (src, dst) in pairs)
                {
                    if (dst is MonoBehaviour)
                    {
                        foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, DeepCopy(f.GetValue(src), Remap));
                        ((Behaviour)dst).enabled = ((Behaviour)src).enabled;
                    }
                    else dst.CopyInternal(src, Remap);
                }
                foreach (var (_, dst) in pairs) if (!(dst is MonoBehaviour)) dst.OnAddedInternal();
                if (parent != null) root.transform.SetParent(parent, false);
                if (position.HasValue) root.transform.position = position.Value;
                if (rotation.HasValue) root.transform.rotation = rotation.Value;
                if (parent == null && !position.HasValue) { root.transform.localPosition = source.transform.position; root.transform.localRotation = source.transform.rotation; }
            }
            finally { loading--; }
            if (!wasLoading)
                foreach (var g in root.Tree(true).ToArray()) foreach (var c in g.components.ToArray()) Sync(c);
            return original is GameObject ? (T)(object)root : (T)map[original];
        }

        internal static object DeepCopy(object value, Func<object, object> remap)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return remap(o);
                case string _: return value;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(DeepCopy(a.GetValue(i), remap), i);
                    return arr;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(DeepCopy(item, remap));
                    return copy;
            }
            Type t = value.GetType();
            if (t.IsClass && t.IsSerializable && !(value is Delegate))
            {
                var inner = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                foreach (var f in SerializedFields(t)) f.SetValue(inner, DeepCopy(f.GetValue(value), remap));
                return inner;
            }
            return value;
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, waitFixed;
        internal float resumeAt = -1;
        internal int readyFrame;
        internal Coroutine waitFor;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
}
