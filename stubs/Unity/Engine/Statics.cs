// Stand-in for the Unity engine: Time, Application, PlayerPrefs, Input, Random, Screen, Debug, Resources, GUILayout, LayerMask, Physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; } = Engine.FixedStep;
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        public static string loadedLevelName { get; internal set; } = "";
        public static string persistentDataPath { get { return Engine.DataPath; } }
        public static readonly List<string> openedUrls = new List<string>();
        public static bool quitRequested { get; set; }

        // Deferred to the end of the frame when called inside a frame.
        public static void LoadLevel(string name)
        {
            if (Engine.inFrame) Engine.pendingLevel = name;
            else Engine.LoadLevelNow(name);
        }
        /// <summary>
        /// Only records and logs the address; Unity's OpenURL opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { openedUrls.Add(url); Engine.Log("OpenURL " + url); }
        /// <summary>
        /// Sets the flag and logs; Unity's Quit closes the player.
        /// </summary>
        public static void Quit() { quitRequested = true; Engine.Log("Quit"); }
    }

    // Kept in memory; file DataPath/PlayerPrefs.json is read on first use and written by Save.
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
        static Store store;

        public static string FilePath { get { return Path.Combine(Engine.DataPath, "PlayerPrefs.json"); } }
        static Store S
        {
            get
            {
                if (store != null) return store;
                store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : null;
                return store ??= new Store();
            }
        }
        internal static void Drop() { store = null; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return S.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { DeleteKey(key); S.ints[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return S.strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { DeleteKey(key); S.strings[key] = value ?? ""; }
        public static bool HasKey(string key) { return S.ints.ContainsKey(key) || S.strings.ContainsKey(key); }
        public static void DeleteKey(string key) { S.ints.Remove(key); S.strings.Remove(key); }
        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(S, new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    public enum TouchPhase { Began = 0, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position { get; }
        public TouchPhase phase { get; }
    }

    public enum KeyCode { Escape = 27 }

    // Set by the host for one frame (cleared at the end of the frame). No touch screen: the host taps with messages.
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly HashSet<int> mouseUp = new HashSet<int>();

        public static void SetKeyDown(KeyCode key) { down.Add(key); }
        public static void SetKeyUp(KeyCode key) { up.Add(key); }
        public static void SetMouseButtonUp(int button) { mouseUp.Add(button); }
        internal static void Clear() { down.Clear(); up.Clear(); mouseUp.Clear(); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButtonUp(int button) { return mouseUp.Contains(button); }
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new IndexOutOfRangeException(); }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        /// <summary>
        /// Seeds System.Random, so a seed gives other numbers than Unity's own generator gives for
        /// the same seed.
        /// </summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return min >= max ? min : rng.Next(min, max); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed width in this stub; Unity's Screen.width is the current width of the window or
        /// screen in pixels.
        /// </summary>
        public static int width { get { return 640; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message?.ToString() ?? "Null"); }
    }

    public static class Resources
    {
        // Every live object (inactive ones too); the array has the requested element type.
        public static Object[] FindObjectsOfTypeAll(Type type) { return Engine.ToArray(type, Engine.LiveObjects(type, true)); }
    }

    public sealed class GUILayoutOption { }

    // Records what OnGUI lays out; prints a frame's lines when they differ from the previous frame's.
    public static class GUILayout
    {
        public static readonly List<string> Lines = new List<string>();
        static string previous = "";
        static string row;
        static void Add(string s) { if (row != null) row += (row.Length > 0 ? " | " : "") + s; else Lines.Add(s); }
        internal static void BeginFrame() { Lines.Clear(); row = null; }
        internal static void EndFrame()
        {
            string all = string.Join("\n", Lines);
            if (all != previous) foreach (string line in Lines) Engine.Log("GUI: " + line);
            previous = all;
        }
        public static void Label(string text, params GUILayoutOption[] options) { Add(text); }
        static string pressed;
        // The host's press of a button laid out in the last frame: that button answers true once.
        public static bool Press(string text) { if (!Lines.Any(l => l.Contains("[" + text + "]"))) return false; pressed = text; return true; }
        public static bool Button(string text, params GUILayoutOption[] options) { Add("[" + text + "]"); if (text != pressed) return false; pressed = null; return true; }
        public static void BeginHorizontal(params GUILayoutOption[] options) { row = ""; }
        public static void EndHorizontal() { if (row != null) Lines.Add(row); row = null; }
    }

    // The game's layers (8 and up); -1 for other names.
    public static class LayerMask
    {
        static readonly string[] names = { "Player", "Enemy", "Wall" };
        public static int NameToLayer(string layerName) { int i = Array.IndexOf(names, layerName); return i < 0 ? -1 : 8 + i; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    // Rays in the x-y plane (z ignored) against enabled BoxColliders of active objects, in world space.
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance, layerMask);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(origin, direction, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) { return RaycastAll(origin, direction, maxDistance, DefaultRaycastLayers); }

        // A collider whose box contains the origin is not hit (as in Unity).
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            Vector2 d = new Vector2(direction.x, direction.y).normalized;
            if (d.sqrMagnitude == 0f) return hits.ToArray();
            foreach (BoxCollider box in Engine.LiveObjects(typeof(BoxCollider), false))
            {
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                Transform t = box.transform;
                Vector3 c = t.TransformPoint(box.center), s = Vector3.Scale(box.size, t.lossyScale);
                float hx = Mathf.Abs(s.x) / 2f, hy = Mathf.Abs(s.y) / 2f;
                float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
                if (!Slab(origin.x, d.x, c.x - hx, c.x + hx, ref tmin, ref tmax)) continue;
                if (!Slab(origin.y, d.y, c.y - hy, c.y + hy, ref tmin, ref tmax)) continue;
                if (tmin > tmax || tmin < 0f || tmin > maxDistance) continue;
                hits.Add(new RaycastHit { collider = box, distance = tmin });
            }
            // Sorted nearest first here; Unity's RaycastAll gives its hits in no set order.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
        static bool Slab(float o, float d, float min, float max, ref float tmin, ref float tmax)
        {
            if (d == 0f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
            tmin = Math.Max(tmin, t1);
            tmax = Math.Min(tmax, t2);
            return true;
        }
    }
}
