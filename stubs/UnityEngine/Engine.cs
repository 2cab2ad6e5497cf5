// Stand-in for Unity's player loop (no Unity here): the live objects, messages by reflection, coroutines, Destroy, Instantiate and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        /// <summary>
        /// Each frame advances a fixed 1/30 s scaled by timeScale, so frame timing is the same on
        /// every run, unlike Unity, where deltaTime follows real elapsed time.
        /// </summary>
        internal const float Step = 1f / 30, FixedStep = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> comps = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static float fixedTime;

        internal static IEnumerable<GameObject> AllObjects => objects.Where(o => !o.destroyed);
        internal static IEnumerable<GameObject> Roots() => AllObjects.Where(o => o.transform.parent == null);
        internal static IEnumerable<Component> LiveComponents(Type t) => comps.Where(c => !c.destroyed && t.IsInstanceOfType(c) && c.go.activeInHierarchy);
        internal static List<GameObject> Subtree(GameObject g)
        {
            var list = new List<GameObject> { g };
            for (int i = 0; i < list.Count; i++) list.AddRange(list[i].transform.kids.Select(k => k.gameObject));
            return list;
        }
        static ILookup<string, Type> types;
        // A game, engine or plug-in type of the given kind by its simple name (for views, persistent calls and state behaviours).
        internal static Type FindType(string n, Type kind) =>
            (types ??= Assembly.Load("Game").GetTypes().Concat(typeof(Object).Assembly.GetTypes()).ToLookup(x => x.Name))[n].FirstOrDefault(kind.IsAssignableFrom);
        internal static bool IsUI(Type t) => t.Namespace == "UnityEngine.UI" || t.Name == "Canvas";

        internal static void Init(string resourcesDir, string persistentDataPath)
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); comps.Clear(); coroutines.Clear(); destroyQueue.Clear(); loads.Clear();
            fixedTime = 0;
            Time.deltaTime = Time.time = Time.frameCount = 0; Time.timeScale = 1;
            Resources.Reset(resourcesDir);
            Application.persistentDataPath = persistentDataPath;
            PlayerPrefs.Reset();
            Input.Reset(); Physics.Reset();
            Host.Quit = false;
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        // One script's exception is logged and never stops the frame. OnTrigger* messages take the other collider.
        internal static void Send(Component c, string name, Collider other = null)
        {
            var key = (c.GetType(), name);
            if (!messages.TryGetValue(key, out var m))
                for (var ty = key.Item1; ty != typeof(Component) && m == null; ty = ty.BaseType)
                    messages[key] = m = ty.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, other ? new[] { typeof(Collider) } : Type.EmptyTypes, null);
            if (m == null) return;
            // Any message whose method returns an IEnumerator is started as a coroutine here,
            // including Awake, Update and the others, whereas Unity does so only for certain
            // messages such as Start and the trigger ones.
            try { if (m.Invoke(c, other ? new object[] { other } : null) is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        static bool On(Component c) => c is not Behaviour b || b.enabled;
        static bool Runs(Component c) => !c.destroyed && c.awoken && On(c) && c.go.activeInHierarchy;

        // Awake (once) and OnEnable when the component is live on an active object.
        internal static void Wake(Component c)
        {
            if (c.destroyed || !c.go.live || !c.go.activeInHierarchy) return;
            if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
            if (!c.destroyed && !c.enableSent && On(c) && c.go.activeInHierarchy) { c.enableSent = true; Send(c, "OnEnable"); }
        }
        internal static void Sleep(Component c, bool stopCoroutines)
        {
            if (c.enableSent) { c.enableSent = false; Send(c, "OnDisable"); }
            if (stopCoroutines) foreach (var r in coroutines) if (r.owner == c) r.done = true;
        }
        internal static void HierarchyChanged(GameObject g, bool active)
        {
            foreach (var o in Subtree(g))
                foreach (var c in o.components.ToArray())
                    if (active) { if (o.activeInHierarchy) Wake(c); }
                    else Sleep(c, true);
        }

        internal static void Register(GameObject g) { g.live = true; objects.Add(g); comps.AddRange(g.components); }
        static void MakeLive(IEnumerable<GameObject> roots)
        {
            var list = roots.ToList();
            foreach (var r in list) foreach (var o in Subtree(r)) Register(o);
            foreach (var r in list) if (r.activeInHierarchy) HierarchyChanged(r, true);
        }

        // ---- destroy (the game destroys only GameObjects) ----
        static void DestroyNow(Object o)
        {
            // Destroying anything but a live GameObject does nothing in this stub, unlike Unity,
            // where Destroy also removes a single component or an asset.
            if (o is not GameObject g || !g) return;
            var all = Subtree(g);
            foreach (var x in all) foreach (var c in x.components.ToArray()) Sleep(c, true);
            foreach (var x in all) foreach (var c in x.components.ToArray()) if (c.awoken) Send(c, "OnDestroy");
            g.transform.SetRaw(null);
            foreach (var x in all) { x.destroyed = true; foreach (var c in x.components) c.destroyed = true; }
        }
        static void FlushDestroys()
        {
            while (destroyQueue.Count > 0) { var o = destroyQueue[0]; destroyQueue.RemoveAt(0); DestroyNow(o); }
        }

        // ---- instantiate (deep copy of a hierarchy, references inside it remapped) ----
        internal static T Instantiate<T>(T original, Transform parent, bool pose, Vector3 pos, Quaternion rot) where T : Object
        {
            var src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var g = Clone(src, map);
            g.name = src.name + "(Clone)";
            if (parent != null) g.transform.SetParent(parent, false);
            if (pose) { g.transform.position = pos; g.transform.rotation = rot; }
            if (parent == null || parent.gameObject.live) MakeLive(new[] { g });
            return (T)map[original];
        }

        internal static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
        {
            var g = CloneTree(src, map);
            foreach (var kv in map.ToArray()) if (kv.Key is Component c && c is not Transform) CopyFields(c, kv.Value, map, c.GetType().Assembly != typeof(Object).Assembly);
            return g;
        }
        static GameObject CloneTree(GameObject s, Dictionary<Object, Object> map)
        {
            var st = s.transform;
            var g = new GameObject(s.name, st is RectTransform, false) { layer = s.layer, active = s.active };
            var t = g.transform;
            t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
            if (st is RectTransform sr) { var r = (RectTransform)t; r.sizeDelta = sr.sizeDelta; r.anchorMin = sr.anchorMin; r.anchorMax = sr.anchorMax; }
            map[s] = g; map[st] = t;
            foreach (var c in s.components.Skip(1)) { var n = (Component)Activator.CreateInstance(c.GetType(), true); g.Attach(n); map[c] = n; }
            foreach (var k in st.kids) CloneTree(k.gameObject, map).transform.SetRaw(t);
            return g;
        }

        static readonly Type[] ownBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(object) };
        internal static bool OurClass(Type t) => t.IsClass && !t.IsArray && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(t);
        internal static Type Element(Type t) => t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        // What Unity serializes: values, strings, engine objects, [Serializable] classes, arrays and lists of these.
        internal static bool SerializableType(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || OurClass(t)
            || Element(t) is Type e && Element(e) == null && SerializableType(e);
        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && !ownBases.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)) yield return f;
        }
        // A script's serialized fields (the game marks none [SerializeField]).
        internal static IEnumerable<FieldInfo> SerializedFields(Type t) => Fields(t).Where(f => f.IsPublic && SerializableType(f.FieldType));

        // Game scripts: serialized fields only; engine components and [Serializable] classes: all their fields.
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, bool serializedOnly)
        {
            foreach (var f in serializedOnly ? SerializedFields(src.GetType()) : Fields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), map));
        }
        static object Copy(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var n) ? n : o;
                case Array a:
                    var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map), i);
                    return r;
            }
            var t = v.GetType();
            if (Element(t) != null) { var l = (IList)Activator.CreateInstance(t); foreach (var x in (IList)v) l.Add(Copy(x, map)); return l; }
            if (!OurClass(t)) return v;
            var c = New(t);
            CopyFields(v, c, map, false);
            return c;
        }
        internal static object New(Type t) => Activator.CreateInstance(t, true);

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator routine)
        {
            if (!m.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = m, routine = routine };
            coroutines.Add(c);
            Resume(c);
            return c;
        }
        static void Resume(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (c.done) return; // stopped while running
            if (!more)
            {
                c.done = true;
                foreach (var w in coroutines.ToArray()) if (!w.done && w.wait == c && Alive(w)) Resume(w);
                return;
            }
            c.wait = c.routine.Current;
            c.frame = Time.frameCount;
            if (c.wait is WaitForSeconds s) c.until = Time.time + s.seconds;
        }
        static bool Alive(Coroutine c) => c.owner && c.owner.gameObject.activeInHierarchy;
        // Nothing resumes in the frame it yielded (WaitForEndOfFrame resumes at the end of that frame).
        static bool Ready(Coroutine c) => c.frame < Time.frameCount && c.wait switch
        {
            WaitForSeconds _ => Time.time >= c.until,
            Coroutine k => k.done,
            AsyncOperation op => op.isDone,
            WWW w => w.isDone,
            _ => true
        };
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
                if (!c.done && Alive(c) && (c.wait is WaitForEndOfFrame) == endOfFrame && (endOfFrame || Ready(c))) Resume(c);
        }

        // ---- scenes ----
        static void SceneStep()
        {
            while (loads.Count > 0)
            {
                var op = loads[0];
                // An async load advances a fixed 0.3 of progress per frame, capped at 0.9 until
                // activation is allowed, so it takes three frames before it can activate; in
                // Unity, progress follows the real loading work.
                if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.3f); return; }
                if (!op.allowSceneActivation) return;
                loads.RemoveAt(0);
                LoadScene(op.scene);
                op.progress = 1; op.isDone = true;
            }
        }
        // Destroys the roots not kept by DontDestroyOnLoad; the scene view's children become the new roots.
        internal static void LoadScene(string name)
        {
            var view = Resources.Load<GameObject>("Scenes/" + name);
            foreach (var r in Roots().ToList()) if (!r.keep) DestroyNow(r);
            var copy = Clone(view, new Dictionary<Object, Object>());
            var roots = copy.transform.kids.Select(k => k.gameObject).ToList();
            foreach (var r in roots) r.transform.SetRaw(null);
            copy.destroyed = true;
            MakeLive(roots);
        }

        // ---- the frame ----
        static void Each(string message)
        {
            for (int i = 0, n = comps.Count; i < n; i++) if (comps[i].started && Runs(comps[i])) Send(comps[i], message);
        }
        internal static void Frame()
        {
            Time.frameCount++;
            float dt = Step * Time.timeScale;
            // Trigger overlaps are checked once per frame, before Start and FixedUpdate, instead
            // of after each fixed physics step as in Unity.
            Physics.CheckTriggers();
            // Start before the first update, including components made by another Start.
            for (int i = 0; i < comps.Count; i++)
                if (!comps[i].started && Runs(comps[i])) { comps[i].started = true; Send(comps[i], "Start"); }
            Time.deltaTime = FixedStep;
            for (fixedTime += dt; fixedTime >= FixedStep - 1e-6f; fixedTime -= FixedStep) Each("FixedUpdate");
            Time.deltaTime = dt;
            Time.time += dt;
            Each("Update");
            RunCoroutines(false);
            Each("LateUpdate");
            RunCoroutines(true);
            FlushDestroys();
            SceneStep();
            FlushDestroys();
            Input.EndFrame();
            objects.RemoveAll(o => o.destroyed);
            comps.RemoveAll(c => c.destroyed);
            coroutines.RemoveAll(c => c.done);
        }
    }
}
