// Stands in for the Unity player itself: scene/prefab tables, object lifecycle, the frame loop and input, for the host and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Host
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        // the scene and prefab tables describe the game's content, so they survive Reset; callers register once
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        internal static List<GameObject> roots = new List<GameObject>();
        internal static Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
        internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(float at, Object obj)> doomed = new List<(float, Object)>();
        static List<AsyncOperation> pendingOps = new List<AsyncOperation>();
        static string pendingScene;
        static bool inFrame;
        internal static int assetDepth, suspend;
        internal static string sceneName = "";
        static Action onFrame, onReset;

        // each handler is kept once, so a subscriber that re-subscribes after Reset is not doubled
        public static event Action OnFrame { add { onFrame -= value; onFrame += value; } remove { onFrame -= value; } }
        public static event Action OnReset { add { onReset -= value; onReset += value; } remove { onReset -= value; } }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static void RegisterPrefab(string path, Func<GameObject> build) => prefabs[path] = build;

        public static T Spawn<T>(string name, Transform parent = null) where T : Component => (T)Spawn(typeof(T), name, parent);

        internal static Component Spawn(Type type, string name, Transform parent)
        {
            Component c;
            suspend++;
            try
            {
                var go = new GameObject(name);
                if (parent != null) go.transform.SetParent(parent, false);
                c = go.AddComponent(type);
                foreach (var part in go.components.ToArray()) Fill(part, new HashSet<Type> { type });
            }
            finally { suspend--; }
            Sync(c.gameObject);
            return c;
        }

        // gives each null serialized reference a blank object named after the field, as a scene file would
        static void Fill(Component c, HashSet<Type> chain)
        {
            for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(All))
                {
                    var ft = f.FieldType;
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(c) != null
                        || !(f.IsPublic || f.CustomAttributes.Any(a => a.AttributeType.Name == "SerializeField"))) continue;
                    object v = null;
                    if (ft == typeof(string)) v = "";
                    else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
                    else if (ft == typeof(GameObject)) v = Child(c, f.Name);
                    else if (typeof(Component).IsAssignableFrom(ft))
                    {
                        if (ft.IsAbstract || !chain.Add(ft)) continue;
                        var go = Child(c, f.Name);
                        v = go.AddComponent(ft);
                        foreach (var part in go.components.ToArray()) Fill(part, chain);
                        chain.Remove(ft);
                    }
                    else if (typeof(Object).IsAssignableFrom(ft) && ft != typeof(Object) && !ft.IsAbstract && ft.GetConstructor(All & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null)
                    {
                        var art = (Object)Activator.CreateInstance(ft, true);
                        art.name = f.Name;
                        v = art;
                    }
                    if (v != null) f.SetValue(c, v);
                }
        }

        static GameObject Child(Component c, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(c.transform, false);
            return go;
        }

        internal static GameObject Template(string path)
        {
            if (templates.TryGetValue(path, out var go)) return go;
            if (!prefabs.TryGetValue(path, out var build)) return null;
            assetDepth++;
            try { go = build(); } finally { assetDepth--; }
            go.resPath = path;
            return templates[path] = go;
        }

        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null)
            {
                // Here a non-GameObject asset is copied field by field, so its arrays, lists and
                // nested objects stay shared with the original; Unity copies the asset's
                // serialized data into the clone.
                var copy = (T)memberwiseClone.Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root;
            suspend++;
            try
            {
                root = CopyTree(src, parent, map);
                root.name = src.name + "(Clone)";
                if (position != null) { root.transform.position = position.Value; root.transform.rotation = rotation; }
                foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                    for (var t = c.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                        foreach (var f in t.GetFields(All)) f.SetValue(c, Copy(f.GetValue(c), map, 2));
            }
            finally { suspend--; }
            // This console line for every prefab copy is written only by this stub; Unity's
            // Instantiate writes nothing.
            if (src.resPath != null) Console.WriteLine("prefab: " + src.resPath);
            Sync(root);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, activeFlag = src.activeFlag };
            RectTransform t = (RectTransform)go.transform, st = (RectTransform)src.transform;
            (t.localPosition, t.localScale, t.localRotation, t.sizeDelta) = (st.localPosition, st.localScale, st.localRotation, st.sizeDelta);
            map[src] = go;
            map[st] = t;
            foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var k = (Component)memberwiseClone.Invoke(c, null);
                k.gameObject = go;
                if (k is Behaviour b) b.awoken = b.enabledCalled = b.started = false;
                go.components.Add(k);
                map[c] = k;
            }
            foreach (var child in st.children.ToArray()) CopyTree(child.gameObject, t, map);
            if (parent != null) t.SetParent(parent, false); // after the copy: a prefab may be copied into itself
            return go;
        }

        // references into the copied hierarchy point to the copy; arrays, lists and serializable objects are copied
        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case Delegate d: return d.Target is Object o2 && map.TryGetValue(o2, out var m2) ? Delegate.CreateDelegate(d.GetType(), m2, d.Method) : d;
                case null: return null;
            }
            if (depth == 0) return v;
            var type = v.GetType();
            if (v is Array a)
            {
                var b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++) b.SetValue(Copy(a.GetValue(i), map, depth - 1), i);
                return b;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var x in (IList)v) list.Add(Copy(x, map, depth - 1));
                return list;
            }
            bool byValue = type.IsDefined(typeof(SerializableAttribute), false);
            for (var b = type; b != null; b = b.BaseType) byValue |= b.Namespace == "UnityEngine.Events";
            if (type.IsValueType || type == typeof(string) || type.Assembly == typeof(object).Assembly || !byValue) return v;
            var copy = memberwiseClone.Invoke(v, null);
            for (var t = type; t != null; t = t.BaseType)
                foreach (var f in t.GetFields(All)) f.SetValue(copy, Copy(f.GetValue(v), map, depth - 1));
            return copy;
        }

        internal static IEnumerable<GameObject> Tree(GameObject go, bool all)
        {
            if (!all && !go.activeInHierarchy) yield break;
            yield return go;
            foreach (var t in go.transform.children.ToArray())
                foreach (var g in Tree(t.gameObject, all)) yield return g;
        }

        internal static IEnumerable<T> Live<T>() where T : Object
        {
            foreach (var r in roots.ToArray())
                foreach (var g in Tree(r, false))
                {
                    if (g is T t) yield return t;
                    foreach (var c in g.components.ToArray())
                        if (c is T x && !c.destroyed) yield return x;
                }
        }

        // brings each behaviour under go to its state: Awake once active, OnEnable/OnDisable as it turns on/off
        internal static void Sync(GameObject go)
        {
            if (suspend > 0 || go.asset || go.destroyed) return;
            foreach (var g in Tree(go, true).ToList())
                foreach (var b in g.components.OfType<Behaviour>().ToArray())
                {
                    if (b.destroyed) continue;
                    if (g.activeInHierarchy && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
                    bool on = g.activeInHierarchy && b.enabled && !b.destroyed;
                    if (on && !b.enabledCalled) { b.enabledCalled = true; Call(b, "OnEnable"); }
                    else if (!on && b.enabledCalled)
                    {
                        b.enabledCalled = false;
                        Call(b, "OnDisable");
                        if (!g.activeInHierarchy) coroutines.ForEach(c => { if (c.owner == b) c.done = true; });
                    }
                }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            var key = (type, name);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; m == null && t != null; t = t.BaseType)
                m = t.GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[key] = m;
        }

        internal static void Call(Component c, MethodInfo m, object[] args)
        {
            try
            {
                if (m.Invoke(c, args) is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Call(Behaviour b, string name)
        {
            var m = Method(b.GetType(), name);
            if (m != null && m.GetParameters().Length == 0) Call(b, m, null);
        }

        internal static void Report(Exception e)
        {
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine(e);
        }

        internal static void Destroy(Object obj, float t)
        {
            // Unity destroys a zero-delay object at the end of the current frame; here it waits
            // for the sweep at the end of a Frame whose Time.time has reached the due time, so a
            // call made between frames takes effect at the end of the next Frame.
            if (obj != null) doomed.Add((Time.time + t, obj));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            var go = obj as GameObject;
            var parts = go is null ? new List<Object> { obj } : Tree(go, true).SelectMany(g => g.components.Cast<Object>().Append(g)).ToList();
            foreach (var b in parts.OfType<Behaviour>())
            {
                coroutines.ForEach(c => { if (c.owner == b) c.done = true; });
                if (b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable"); }
                if (b.awoken) Call(b, "OnDestroy");
            }
            foreach (var o in parts) o.destroyed = true;
            // Destroying a Transform here only marks it destroyed and leaves it on its object;
            // Unity refuses to destroy a Transform and logs an error.
            if (obj is Component comp && !(comp is Transform)) comp.gameObject.components.Remove(comp);
            if (go is null) return;
            if (go.transform.parent is not null) go.transform.parent.children.Remove(go.transform);
            roots.Remove(go);
        }

        /// <summary>
        /// Called outside a frame without an AsyncOperation, this loads the scene at once; Unity's
        /// LoadScene only completes on the next frame.
        /// </summary>
        internal static void LoadScene(string name, AsyncOperation op)
        {
            pendingScene = name;
            if (op != null) pendingOps.Add(op);
            else if (!inFrame) DoLoad();
        }

        static void DoLoad()
        {
            var name = pendingScene;
            pendingScene = null;
            foreach (var r in roots.ToArray()) if (!r.kept) DestroyNow(r);
            sceneName = name;
            Console.WriteLine("scene: " + name);
            suspend++;
            try { if (scenes.TryGetValue(name, out var build)) build(); }
            catch (Exception e) { Report(e); }
            finally { suspend--; }
            foreach (var r in roots.ToArray()) Sync(r);
            pendingOps.ForEach(op => op.isDone = true);
            pendingOps.Clear();
        }

        public static void Frame()
        {
            inFrame = true;
            try
            {
                Time.Step();
                Input.Step();
                var live = Live<Behaviour>().ToList();
                foreach (var b in live) if (!b.started && Ok(b)) { b.started = true; Call(b, "Start"); }
                EventSystems.EventSystem.Process();
                // FixedUpdate runs exactly once per frame, just before Update; Unity runs it on
                // its own fixed timestep, zero or more times a frame.
                foreach (var name in new[] { "FixedUpdate", "Update" })
                    foreach (var b in live) if (Ok(b)) Call(b, name);
                RunCoroutines(false);
                try { onFrame?.Invoke(); } catch (Exception e) { Report(e); }
                foreach (var b in live) if (Ok(b)) Call(b, "LateUpdate");
                RunCoroutines(true);
                var due = doomed.Where(d => d.at <= Time.time).ToList();
                doomed.RemoveAll(due.Contains);
                due.ForEach(d => DestroyNow(d.obj));
            }
            finally { inFrame = false; }
            if (pendingScene != null) DoLoad();
        }

        static bool Ok(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray()) c.Tick(endOfFrame);
            coroutines.RemoveAll(c => c.done);
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds * 60); i < n; i++) Frame();
        }

        public static void Press(float x, float y) => Input.presses.Enqueue(new Vector2(x, y));
        public static void Key(KeyCode k) => Input.queuedKeys.Add(k);

        // a fresh process for tests: destroys every object, then re-initializes the static state of every type
        // in this assembly (engine stand-ins first, then the game); Host and its tables are kept
        static IEnumerable<Type> GameTypes() => typeof(Host).Assembly.GetTypes()
            .Where(t => t != typeof(Host) && !t.ContainsGenericParameters && !t.Name.Contains('<'));

        // Reset re-runs type initializers (ConstructorInfo.Invoke would not; a call from emitted code does), which is
        // only right for types already initialized; so every type is initialized when this assembly loads
#pragma warning disable CA2255
        [ModuleInitializer]
        internal static void InitAll()
        {
            foreach (var t in GameTypes().Where(t => t.TypeInitializer != null))
                try { RuntimeHelpers.RunClassConstructor(t.TypeHandle); } catch (Exception e) { Report(e.InnerException ?? e); }
        }
#pragma warning restore CA2255

        public static void Reset()
        {
            foreach (var go in roots.Concat(templates.Values).ToList()) DestroyNow(go);
            roots.Clear(); templates.Clear(); loaded.Clear(); coroutines.Clear(); doomed.Clear(); pendingOps.Clear();
            pendingScene = null; sceneName = ""; assetDepth = suspend = 0;
            try { onReset?.Invoke(); } catch (Exception e) { Report(e); }
            foreach (var group in GameTypes().GroupBy(t => t.Namespace?.StartsWith("UnityEngine") == true ? 0 : 1).OrderBy(g => g.Key))
            {
                foreach (var t in group)
                    foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                foreach (var t in group.Where(t => t.TypeInitializer != null))
                {
                    var rerun = new DynamicMethod("reinit", null, Type.EmptyTypes, typeof(Host).Module, true);
                    var il = rerun.GetILGenerator();
                    il.Emit(OpCodes.Call, t.TypeInitializer);
                    il.Emit(OpCodes.Ret);
                    try { rerun.Invoke(null, null); }
                    catch (Exception e) { Report(e.InnerException ?? e); }
                }
            }
        }
    }
}
