// Stand-in for Unity's player loop and scene loading (engine not rebuilt): the lifecycle in Unity's order, a frame
// loop stepping Time by 1/30 s, scenes built by index from a registry that the start fills, and the filling of null
// serialized fields that Unity's deserializer does when a scene or prefab is loaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal sealed class Invocation
        {
            internal readonly string m_Method; internal float m_Due; internal readonly float m_Repeat;
            internal Invocation(string method, float due, float repeat) { m_Method = method; m_Due = due; m_Repeat = repeat; }
        }

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly Dictionary<int, Action> s_Scenes = new Dictionary<int, Action>();
        static readonly Dictionary<int, string> s_SceneNames = new Dictionary<int, string>();
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int s_Building;
        static int s_PendingLevel = -1;
        public const float FrameTime = 1f / 30f;

        public static int LoadedLevel { get; private set; } = -1;
        public static string LoadedLevelName { get { return s_SceneNames.TryGetValue(LoadedLevel, out string n) ? n : ""; } }

        public static void RegisterScene(int index, string name, Action build) { s_Scenes[index] = build; s_SceneNames[index] = name; }
        public static int SceneIndex(string name) { return s_SceneNames.FirstOrDefault(p => p.Value == name).Key; }

        internal static void Register(GameObject go) { s_Objects.Add(go); }
        internal static IEnumerable<GameObject> SceneObjects() { return s_Objects.Where(g => !g.m_Destroyed && !g.m_IsAsset).ToList(); }
        public static IEnumerable<MonoBehaviour> AllBehaviours()
        {
            return SceneObjects().SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).Where(m => !m.m_Destroyed).ToList();
        }

        public static void Build(Action a) { Build<object>(() => { a(); return null; }); }
        public static T Build<T>(Func<T> f)
        {
            s_Building++;
            try { return f(); } finally { s_Building--; }
        }

        // ---- scenes ----
        public static void RequestLoad(int index) { s_PendingLevel = index; }
        public static void LoadScene(int index)
        {
            if (!s_Scenes.TryGetValue(index, out Action build)) throw new ArgumentException("Scene " + index + " is not in the build");
            s_PendingLevel = -1;
            foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.m_DontDestroy)) DestroyNow(go);
            LoadedLevel = index;
            Time.s_LevelLoadTime = Time.time;
            int first = s_Objects.Count;
            Build(build);
            List<GameObject> loaded = s_Objects.Skip(first).Where(g => !g.m_Destroyed && !g.m_IsAsset).ToList();
            FillScene(loaded, SceneObjects().ToList());
            foreach (GameObject go in loaded.Where(g => g.transform.parent == null)) Activate(go);
        }

        // ---- frames ----
        public static void RunFrames(int n) { for (int i = 0; i < n; i++) RunFrame(); }
        public static void RunFrame()
        {
            Input.BeginFrame();
            Time.Advance(FrameTime);
            foreach (var mb in AllBehaviours())
                if (mb.m_Awoken && !mb.m_Started && mb.isActiveAndEnabled)
                {
                    mb.m_Started = true;
                    if (Call(mb, "Start", null) is IEnumerator routine) mb.StartCoroutine(routine);
                }
            if (Time.timeScale > 0f)
            {
                // FixedUpdate and one physics step run exactly once per frame here, and not at all
                // while timeScale is zero. Unity runs them as many times as whole fixed timesteps
                // fit into the elapsed game time, which can be zero, one or several per frame.
                ForEachLive("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            SendMouseEvents();
            ForEachLive("Update");
            foreach (var mb in AllBehaviours())
            {
                foreach (Invocation inv in mb.m_Invokes.Where(i => i.m_Due <= Time.time).ToList())
                {
                    if (inv.m_Repeat > 0f) inv.m_Due += inv.m_Repeat; else mb.m_Invokes.Remove(inv);
                    if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy) Call(mb, inv.m_Method, null);
                }
                foreach (Coroutine co in mb.m_Coroutines.ToList()) co.Step();
                mb.m_Coroutines.RemoveAll(c => c.m_Done);
            }
            UnityEngine.AI.NavMeshAgent.StepAll(Time.deltaTime);
            // The IK pass that follows calls every qualifying behaviour once per frame with layer
            // 0. Unity calls OnAnimatorIK once for each Animator layer that has IK Pass enabled,
            // and not at all when no layer has it.
            Animator.StepAll();
            // The Animator's IK pass: OnAnimatorIK(layer) on the live behaviours beside an enabled Animator.
            foreach (var mb in AllBehaviours())
                if (mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled && mb.GetComponent<Animator>() is Animator an && an.isActiveAndEnabled) Call(mb, "OnAnimatorIK", new object[] { 0 });
            ForEachLive("LateUpdate");
            foreach (var pending in s_PendingDestroy.Where(p => p.Value <= Time.time).ToList())
            {
                s_PendingDestroy.Remove(pending);
                DestroyNow(pending.Key);
            }
            if (s_PendingLevel >= 0) LoadScene(s_PendingLevel);
        }

        // As Unity's SendMouseEvents: OnMouseEnter/OnMouseExit to the nearest collider whose bounds the main camera's ray
        // through Input.mousePosition meets.
        static Collider s_MouseOver;
        /// <summary>
        /// Only OnMouseEnter and OnMouseExit are sent here, and no layer or camera mask is checked.
        /// Unity's mouse events also send OnMouseOver, OnMouseDown, OnMouseUp, OnMouseDrag and
        /// OnMouseUpAsButton.
        /// </summary>
        static void SendMouseEvents()
        {
            Camera cam = Camera.main;
            Collider over = null;
            float best = float.MaxValue;
            if (cam != null)
            {
                Vector3 o = cam.transform.position, dir = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1f)) - o;
                foreach (Collider c in Object.FindObjectsOfType<Collider>())
                {
                    if (!c.enabled) continue;
                    Bounds b = c.bounds;
                    float near = 0f, far = float.MaxValue;
                    for (int i = 0; i < 3 && near <= far; i++)
                    {
                        if (Mathf.Abs(dir[i]) < 1e-6f) { if (o[i] < b.min[i] || o[i] > b.max[i]) far = -1f; continue; }
                        float t1 = (b.min[i] - o[i]) / dir[i], t2 = (b.max[i] - o[i]) / dir[i];
                        near = Mathf.Max(near, Mathf.Min(t1, t2));
                        far = Mathf.Min(far, Mathf.Max(t1, t2));
                    }
                    if (near <= far && near < best) { best = near; over = c; }
                }
            }
            if (over == s_MouseOver) return;
            if (s_MouseOver != null) s_MouseOver.gameObject.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
            if (over != null) over.gameObject.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
            s_MouseOver = over;
        }

        static void ForEachLive(string method)
        {
            foreach (var mb in AllBehaviours())
                if (mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled) Call(mb, method, null);
        }

        public static void Quit()
        {
            SendToAll("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        // ---- lifecycle ----
        internal static Dictionary<GameObject, bool> ActiveStates(GameObject root)
        {
            var d = new Dictionary<GameObject, bool>();
            void Walk(GameObject g) { d[g] = g.activeInHierarchy; foreach (Transform c in g.transform.m_Children) Walk(c.gameObject); }
            Walk(root);
            return d;
        }

        internal static void ActivationChanged(Dictionary<GameObject, bool> before)
        {
            if (s_Building > 0) return;
            foreach (var pair in before)
            {
                GameObject go = pair.Key;
                if (go.m_IsAsset || go.m_Destroyed || go.activeInHierarchy == pair.Value) continue;
                foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToList())
                {
                    if (go.activeInHierarchy) Wake(mb);
                    else if (mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Call(mb, "OnDisable", null); }
                }
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.m_Awoken) { mb.m_Awoken = true; Call(mb, "Awake", null); }
            if (mb.enabled && !mb.m_OnEnableCalled && mb.gameObject.activeInHierarchy) { mb.m_OnEnableCalled = true; Call(mb, "OnEnable", null); }
        }

        internal static void Activate(GameObject root)
        {
            if (s_Building > 0 || root.m_IsAsset) return;
            foreach (GameObject go in ActiveStates(root).Keys.ToList())
                foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToList()) Wake(mb);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && s_Building == 0 && !c.gameObject.m_IsAsset) Wake(mb);
        }

        internal static void EnabledChanged(Behaviour b, bool wasOn)
        {
            if (!(b is MonoBehaviour mb) || s_Building > 0 || b.gameObject.m_IsAsset) return;
            if (b.isActiveAndEnabled && !wasOn) Wake(mb);
            else if (!b.isActiveAndEnabled && mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Call(mb, "OnDisable", null); }
        }

        internal static void Reparented(Transform t)
        {
            if (t.parent != null && t.parent.gameObject.m_IsAsset) MarkAsset(t.gameObject);
        }
        internal static void MarkAsset(GameObject go)
        {
            go.m_IsAsset = true;
            foreach (Transform c in go.transform.m_Children) MarkAsset(c.gameObject);
        }

        internal static void ScheduleDestroy(Object obj, float delay) { s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is Component comp)
            {
                if (comp is Transform) { DestroyNow(comp.gameObject); return; }
                if (comp is MonoBehaviour mb)
                {
                    if (mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Call(mb, "OnDisable", null); }
                    if (mb.m_Awoken) Call(mb, "OnDestroy", null);
                }
                comp.gameObject.m_Components.Remove(comp);
                comp.m_Destroyed = true;
                return;
            }
            var go = (GameObject)obj;
            List<GameObject> tree = ActiveStates(go).Keys.ToList();
            List<MonoBehaviour> mbs = tree.SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList();
            foreach (var mb in mbs) if (mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Call(mb, "OnDisable", null); }
            foreach (var mb in mbs) if (mb.m_Awoken && !mb.m_Destroyed) Call(mb, "OnDestroy", null);
            if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform);
            go.transform.m_Parent = null;
            foreach (GameObject g in tree)
            {
                g.m_Destroyed = true;
                foreach (Component c in g.m_Components) c.m_Destroyed = true;
            }
            s_Objects.RemoveAll(g => g.m_Destroyed);
        }

        // ---- messages ----
        public static void SendToAll(string method, params object[] args)
        {
            foreach (MonoBehaviour mb in AllBehaviours())
                if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy) Call(mb, method, args);
        }

        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == paramCount);
            return s_Methods[key] = found;
        }

        internal static bool CallByName(MonoBehaviour mb, string name, object value, bool hasValue)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 1) ?? FindMethod(mb.GetType(), name, 0);
            if (m == null) return false;
            Invoke(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            return true;
        }

        internal static object Call(MonoBehaviour mb, string name, object[] args)
        {
            int n = args == null ? 0 : args.Length;
            MethodInfo m = FindMethod(mb.GetType(), name, n) ?? (n > 0 ? FindMethod(mb.GetType(), name, 0) : null);
            if (m == null) return null;
            return Invoke(mb, m, m.GetParameters().Length == 0 ? null : args);
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException ?? e;
                Console.WriteLine(inner.GetType().Name + ": " + inner.Message + " (in " + mb.GetType().Name + "." + m.Name + ")");
                string trace = string.Join(" <- ", (inner.StackTrace ?? "").Split('\n').Take(4).Select(l => l.Trim()));
                if (Environment.GetEnvironmentVariable("GAME_TRACE") == "1") Console.WriteLine("  " + trace);
                return null;
            }
        }

        // ---- what Unity's deserializer gives a component ----
        static bool IsProjectType(Type t) { return !(t.Namespace ?? "").StartsWith("UnityEngine"); }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                if (!IsProjectType(t)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && !f.IsInitOnly) yield return f;
            }
        }

        /// <summary>
        /// Nested serializable classes stop being filled once the depth passes 3. Unity's
        /// serializer goes on filling them down to a depth limit of ten.
        /// </summary>
        internal static void Defaults(object target, int depth = 0)
        {
            if (depth > 3) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                object v = null;
                if (t == typeof(string)) v = "";
                else if (t.IsArray && t.GetArrayRank() == 1) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
                else if (t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                         && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    v = Activator.CreateInstance(t);
                    Defaults(v, depth + 1);
                }
                if (v != null) f.SetValue(target, v);
            }
        }

        static readonly Dictionary<Type, Type> s_Concrete = new Dictionary<Type, Type>
        {
            { typeof(Collider), typeof(BoxCollider) }, { typeof(Renderer), typeof(MeshRenderer) },
            { typeof(UnityEngine.UI.Graphic), typeof(UnityEngine.UI.Image) }, { typeof(UnityEngine.UI.MaskableGraphic), typeof(UnityEngine.UI.Image) },
            { typeof(UnityEngine.UI.Selectable), typeof(UnityEngine.UI.Button) }, { typeof(Texture), typeof(Texture2D) },
        };
        static readonly Type[] s_SceneSingles = { typeof(Camera), typeof(Canvas), typeof(UnityEngine.EventSystems.EventSystem) };

        // Fills null serialized references: the scene's own component of that type if it has one, else a blank
        // placeholder named after the field (a child of its owner); a script type the scene doesn't hold stays null,
        // as it would in Unity, since such fields are set at run time. Prefabs only look inside themselves.
        internal static void FillScene(List<GameObject> roots, List<GameObject> lookIn)
        {
            s_Building++;
            try
            {
                var queue = new Queue<MonoBehaviour>(roots.SelectMany(g => g.m_Components.OfType<MonoBehaviour>()));
                while (queue.Count > 0)
                {
                    MonoBehaviour mb = queue.Dequeue();
                    if (mb.m_Filled) continue;
                    mb.m_Filled = true;
                    foreach (FieldInfo f in SerializedFields(mb.GetType()))
                    {
                        Type t = f.FieldType;
                        if (!typeof(Object).IsAssignableFrom(t) || f.GetValue(mb) as Object != null) continue;
                        if (s_Concrete.TryGetValue(t, out Type c)) t = c;
                        Object v = null;
                        if (typeof(Component).IsAssignableFrom(t) && (IsProjectType(t) || s_SceneSingles.Contains(t)))
                            v = lookIn.Where(g => !g.m_Destroyed).SelectMany(g => g.m_Components).FirstOrDefault(x => t.IsInstanceOfType(x));
                        if (v == null && t.IsAbstract) continue;
                        if (v == null && t == typeof(GameObject)) v = Placeholder(mb, f.Name);
                        else if (v == null && typeof(Transform).IsAssignableFrom(t)) v = Placeholder(mb, f.Name).AddComponent(t);
                        else if (v == null && typeof(Component).IsAssignableFrom(t))
                        {
                            if (IsProjectType(t)) continue;
                            v = Placeholder(mb, f.Name).AddComponent(t);
                        }
                        else if (v == null)
                        {
                            try { v = (Object)Activator.CreateInstance(t, true); v.name = f.Name; } catch (MissingMethodException) { continue; }
                        }
                        f.SetValue(mb, v);
                    }
                }
            }
            finally { s_Building--; }
        }

        // For the start: a component whose every serialized field the scene sets, None included, is loaded as it is.
        public static void AsSerialized(MonoBehaviour mb) { mb.m_Filled = true; }

        static GameObject Placeholder(MonoBehaviour owner, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(owner.transform, false);
            if (owner.gameObject.m_IsAsset) MarkAsset(go);
            return go;
        }

        internal static void RegisterAsset(GameObject prefab)
        {
            MarkAsset(prefab);
            FillScene(new List<GameObject>(ActiveStates(prefab).Keys), new List<GameObject>(ActiveStates(prefab).Keys));
        }
    }
}
