// Stand-in for the Unity engine: the player loop, object registry, messages and the host API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static float FixedStep = 1f / 30f;
        public static Action<string> Log = Console.WriteLine;
        public static Func<string, bool> SceneBuilder;
        // Exceptions thrown by game code called from the engine; logged and kept here.
        public static readonly List<Exception> Exceptions = new List<Exception>();

        static string dataPath;
        public static string DataPath
        {
            get
            {
                if (dataPath == null) DataPath = Environment.GetEnvironmentVariable("GAME_DATA") ?? "./save";
                return dataPath;
            }
            set
            {
                dataPath = Path.GetFullPath(string.IsNullOrEmpty(value) ? "./save" : value);
                Directory.CreateDirectory(dataPath);
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Component> held = new List<Component>();
        internal static int loadingDepth;
        internal static bool inFrame, inEndOfFrame;
        internal static string pendingLevel;
        static int lastId, resets;
        internal static int NextId() { return ++lastId; }

        internal static void Register(GameObject go) { objects.Add(go); }

        public static IEnumerable<GameObject> All
        {
            get { foreach (GameObject go in objects.ToArray()) if (!go.destroyed) yield return go; }
        }

        internal static IEnumerable<Object> LiveObjects(Type type, bool includeInactive)
        {
            if (type.IsAssignableFrom(typeof(GameObject)))
                foreach (GameObject go in objects.ToArray())
                    if (!go.destroyed && (includeInactive || go.activeInHierarchy)) yield return go;
            foreach (Component c in components.ToArray())
                if (!c.destroyed && type.IsInstanceOfType(c) && (includeInactive || c.go.activeInHierarchy)) yield return c;
        }
        internal static Object[] ToArray(Type type, IEnumerable<Object> items)
        {
            var list = new List<Object>(items);
            Type element = typeof(Object).IsAssignableFrom(type) ? type : typeof(Object);
            var arr = (Object[])Array.CreateInstance(element, list.Count);
            for (int i = 0; i < list.Count; i++) arr[i] = list[i];
            return arr;
        }

        internal static bool Matches(GameObject go, string path)
        {
            string[] parts = path.Trim('/').Split('/');
            Transform t = go.transform;
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parentT)
                if (t is null || t.gameObject.name != parts[i]) return false;
            return !path.StartsWith("/") || t is null;
        }

        // ---------------- host API ----------------

        public static GameObject Create(string name, Transform parent = null)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.parent = parent;
            return go;
        }

        public static T Add<T>(string name, Transform parent = null) where T : Component
        {
            T c = Create(name, parent).AddComponent<T>();
            Wire(c);
            return c;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in All) if (Matches(go, name)) return go;
            return null;
        }

        public static void Reset()
        {
            resets++;
            loadingDepth = 0;
            held.Clear();
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed && go.transform.parentT is null) DestroyNow(go);
            objects.Clear();
            components.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            pendingLevel = null;
            inFrame = inEndOfFrame = false;
            Time.time = Time.realtimeSinceStartup = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Time.deltaTime = FixedStep;
            Input.Clear();
            PlayerPrefs.Drop();
            Application.loadedLevelName = "";
            Application.openedUrls.Clear();
            Application.quitRequested = false;
            GUILayout.BeginFrame();
            AndroidJavaObject.Calls.Clear();
            Exceptions.Clear();
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }
        public static void Run(float seconds) { Frames(Math.Max(1, (int)Math.Ceiling(seconds / FixedStep - 1e-4))); }

        public static void Frame()
        {
            inFrame = true;
            try
            {
                // Time advances by the fixed FixedStep each frame, scaled by timeScale, and
                // realtimeSinceStartup by the unscaled step, not by measured wall-clock time as in
                // Unity; with the default 1/30 s, thirty frames make one second of game time.
                Time.deltaTime = FixedStep * Time.timeScale;
                Time.time += Time.deltaTime;
                Time.realtimeSinceStartup += FixedStep;

                Component[] snapshot = components.ToArray();
                foreach (Component c in snapshot)
                    if (!c.started && Ready(c)) { c.started = true; Call(c, "Start"); }
                // FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or more
                // times per frame to keep pace with its fixed timestep.
                foreach (Component c in snapshot) if (c.started && Ready(c)) Call(c, "FixedUpdate");
                foreach (Component c in snapshot) if (c.started && Ready(c)) Call(c, "Update");
                RunCoroutines(false);
                foreach (Component c in snapshot) if (c.started && Ready(c)) Call(c, "LateUpdate");
                GUILayout.BeginFrame();
                // OnGUI is called once per frame here; Unity calls it several times per frame,
                // once for each GUI event such as layout and repaint.
                foreach (Component c in components.ToArray()) if (c.started && Ready(c)) Call(c, "OnGUI");
                GUILayout.EndFrame();
                inEndOfFrame = true;
                RunCoroutines(true);
                inEndOfFrame = false;
                ApplyDestroys();
                if (pendingLevel != null)
                {
                    string level = pendingLevel;
                    pendingLevel = null;
                    LoadLevelNow(level);
                }
                Input.Clear();
                Time.frameCount++;
            }
            finally { inFrame = inEndOfFrame = false; }
        }

        static bool Ready(Component c) { return !c.destroyed && c.awoken && c.IsEnabled && c.go.activeInHierarchy; }

        sealed class LoadingScope : IDisposable
        {
            readonly int epoch = resets;
            bool open = true;
            public void Dispose()
            {
                if (!open || epoch != resets) return;
                open = false;
                if (--loadingDepth > 0) return;
                while (held.Count > 0)
                {
                    Component[] list = held.ToArray();
                    held.Clear();
                    Array.Sort(list, (a, b) => a.id.CompareTo(b.id));
                    foreach (Component c in list) c.held = false;
                    foreach (Component c in list) Wake(c);
                }
            }
        }

        public static IDisposable Loading() { loadingDepth++; return new LoadingScope(); }

        public static void Pause(bool paused)
        {
            Broadcast("OnApplicationPause", paused);
            if (paused) PlayerPrefs.Save();
        }
        public static void Quit()
        {
            Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }
        // To every component that has been awoken (active or not now).
        static void Broadcast(string message, object arg)
        {
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed || !c.awoken) continue;
                MethodInfo m = FindMethod(c.GetType(), message, arg == null ? 0 : 1);
                if (m != null) Invoke(c, m, arg == null ? null : new object[] { arg });
            }
        }

        // Scene wiring: fills null serialized references of Component/GameObject types with new child objects.
        public static void Wire(Component c) { Wire(c, 1); }
        static void Wire(Component c, int depth)
        {
            for (Type k = c.GetType(); k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component); k = k.BaseType)
            {
                foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
                    Type t = f.FieldType;
                    bool isGo = t == typeof(GameObject);
                    if (!isGo && (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t.ContainsGenericParameters)) continue;
                    if (!Object.Dead(f.GetValue(c) as Object)) continue;
                    GameObject child = Create(f.Name, c.transform);
                    if (isGo) { f.SetValue(c, child); continue; }
                    if (t == typeof(Transform)) { f.SetValue(c, child.transform); continue; }
                    Component added = child.AddComponent(t);
                    f.SetValue(c, added);
                    if (depth < 4) Wire(added, depth + 1);
                }
            }
        }

        // ---------------- lifecycle ----------------

        internal static void Wake(Component c)
        {
            if (c.destroyed || !c.go.activeInHierarchy) return;
            if (loadingDepth > 0)
            {
                if (!c.held && (!c.awoken || (!c.enableNotified && c.IsEnabled))) { c.held = true; held.Add(c); }
                return;
            }
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (!c.destroyed && c.go.activeInHierarchy && c.IsEnabled && !c.enableNotified)
            {
                c.enableNotified = true;
                Call(c, "OnEnable");
            }
        }

        internal static void ActivateTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                Wake(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfFlag && go.activeInHierarchy) ActivateTree(child.gameObject);
        }

        internal static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.enableNotified) { c.enableNotified = false; Call(c, "OnDisable"); }
                foreach (Coroutine co in coroutines) if (ReferenceEquals(co.owner, c)) co.done = true;
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfFlag) DeactivateTree(child.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.destroyed || b.go is null || b.held) return;
            if (b.enabledFlag && b.awoken && b.go.activeInHierarchy && !b.enableNotified)
            {
                if (loadingDepth > 0) { b.held = true; held.Add(b); return; }
                b.enableNotified = true;
                Call(b, "OnEnable");
            }
            else if (!b.enabledFlag && b.enableNotified)
            {
                b.enableNotified = false;
                Call(b, "OnDisable");
            }
        }

        static void ApplyDestroys()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                var due = new List<Object>();
                for (int i = pendingDestroy.Count - 1; i >= 0; i--)
                {
                    if (pendingDestroy[i].Value > Time.time + 1e-5f) continue;
                    due.Insert(0, pendingDestroy[i].Key);
                    pendingDestroy.RemoveAt(i);
                }
                if (due.Count == 0) break;
                foreach (Object o in due) DestroyNow(o);
            }
            objects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        internal static void DestroyNow(Object o)
        {
            if (Object.Dead(o)) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) DeactivateTree(go);
                var all = new List<GameObject>();
                Collect(go, all);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                }
                Transform t = go.transform;
                t.parentT?.children.Remove(t);
                t.parentT = null;
            }
            else if (o is Transform)
                Log("Error: Can't destroy Transform component of '" + o.name + "'. Destroy the game object instead.");
            else if (o is Component c)
            {
                if (c.enableNotified) { c.enableNotified = false; Call(c, "OnDisable"); }
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }
        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, all);
        }

        static readonly List<string> levels = new List<string>();

        internal static void LoadLevelNow(string name)
        {
            Log("LoadLevel " + name);
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentT is null && !go.keepOnLoad) DestroyNow(go);
            objects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
            Application.loadedLevelName = name;
            bool known;
            using (Loading()) known = SceneBuilder != null && SceneBuilder(name);
            if (!known) Log("scene " + name + ": empty scene");
            // Unity's message after a load, with the scene's build index (here: the order scenes were first loaded).
            if (!levels.Contains(name)) levels.Add(name);
            Broadcast("OnLevelWasLoaded", levels.IndexOf(name));
        }

        // ---------------- messages ----------------

        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        // The most-derived instance method of that name with argCount parameters, any access level.
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            lock (methodCache)
            {
                if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
                for (Type k = type; k != null && k != typeof(Object) && found == null; k = k.BaseType)
                    foreach (MethodInfo m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argCount) { found = m; break; }
                methodCache[key] = found;
                return found;
            }
        }

        static void Call(Component c, string message)
        {
            MethodInfo m = FindMethod(c.GetType(), message, 0);
            if (m == null) return;
            Invoke(c, m, null);
        }

        static void Invoke(object target, MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException ex) { Report(ex.InnerException ?? ex, m.DeclaringType.Name + "." + m.Name); }
        }

        static void Report(Exception e, string where)
        {
            Exceptions.Add(e);
            Log("Exception in " + where + ": " + e);
        }

        // SendMessage: every component (also disabled ones) of an active object with a method of that name.
        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            if (!go.destroyed && go.activeInHierarchy)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c.destroyed) continue;
                    MethodInfo m = null;
                    object[] args = null;
                    MethodInfo one = FindMethod(c.GetType(), name, 1), zero = FindMethod(c.GetType(), name, 0);
                    if (one != null && (hasValue || zero == null) && TryArg(one.GetParameters()[0].ParameterType, value, out object arg))
                    {
                        m = one;
                        args = new object[] { arg };
                    }
                    else m = zero;
                    if (m == null) continue;
                    received = true;
                    Invoke(c, m, args);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Log("SendMessage " + name + " has no receiver! (" + go.name + ")");
        }

        static bool TryArg(Type t, object value, out object arg)
        {
            arg = value;
            if (value == null) { if (t.IsValueType) arg = Activator.CreateInstance(t); return true; }
            if (t.IsInstanceOfType(value)) return true;
            try
            {
                if (value is IConvertible && (t.IsPrimitive || t == typeof(string))) { arg = Convert.ChangeType(value, t); return true; }
            }
            catch (Exception) { }
            return false;
        }

        // ---------------- coroutines ----------------

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return;
            if (Object.Dead(owner) || !owner.go.activeInHierarchy)
            {
                Log("Coroutine couldn't be started because the game object '" + owner?.name + "' is inactive!");
                return;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
        }

        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { co.done = true; Report(e, co.owner.GetType().Name + " coroutine"); return; }
            if (co.done) return;
            if (!more) { co.done = true; return; }
            // Any yielded value other than WaitForEndOfFrame resumes on the next frame in this
            // stub, so a yielded WaitForSeconds is not waited out as it would be in Unity.
            co.endOfFrame = co.routine.Current is WaitForEndOfFrame;
            co.readyFrame = co.endOfFrame && !inEndOfFrame ? Time.frameCount : Time.frameCount + 1;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (Object.Dead(co.owner) || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
                if (Time.frameCount >= co.readyFrame && co.endOfFrame == endOfFrame) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }
}
