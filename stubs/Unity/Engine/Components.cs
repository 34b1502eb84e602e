// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour, Transform and the built-in components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    public class Component : Object
    {
        internal GameObject go;
        internal int id;
        internal bool awoken, started, enableNotified, held;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public override string name
        {
            get { return go is null ? base.name : go.name; }
            set { if (go is null) base.name = value; else go.name = value; }
        }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object value) { go.BroadcastMessage(methodName, value); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { go.BroadcastMessage(methodName, value, options); }

        internal bool IsEnabled { get { return !(this is Behaviour b) || b.enabledFlag; } }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set { if (enabledFlag != value) { enabledFlag = value; Engine.EnabledChanged(this); } }
        }
        public bool isActiveAndEnabled { get { return enabledFlag && !(go is null) && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1) ?? Engine.FindMethod(GetType(), methodName, 1);
            if (m == null) { Engine.Log("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.Contains(routine)); }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.methodName == methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lp;
        Quaternion lr = Quaternion.identity;
        Vector3 ls = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentT is null ? lp : parentT.TransformPoint(lp); }
            set { lp = parentT is null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT is null ? lr : parentT.rotation * lr; }
            set { lr = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return parentT is null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lp + lr * Vector3.Scale(ls, p);
            return parentT is null ? v : parentT.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (!(parentT is null)) p = parentT.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(lr) * (p - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        public void Translate(Vector3 t) { Translate(t, Space.Self); }
        public void Translate(Vector3 t, Space space) { position += space == Space.Self ? rotation * t : t; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
        public void Rotate(Vector3 eulers, Space space)
        {
            if (space == Space.Self) lr = lr * Quaternion.Euler(eulers);
            else rotation = Quaternion.Euler(eulers) * rotation;
        }

        // Setting parent keeps the local values (position, rotation, scale), as the game's code expects.
        public Transform parent { get { return parentT; } set { SetParent(value, false); } }
        public void SetParent(Transform p) { SetParent(p, false); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (Dead(p)) p = null;
            if (ReferenceEquals(p, parentT) || destroyed) return;
            if (!(p is null) && p.IsChildOf(this))
            {
                Engine.Log("Error: cannot make " + p.name + " the parent of its ancestor " + name);
                return;
            }
            Vector3 wp = position, wsc = lossyScale;
            Quaternion wr = rotation;
            bool was = go.activeInHierarchy;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                Vector3 psc = p is null ? Vector3.one : p.lossyScale;
                position = wp;
                rotation = wr;
                ls = new Vector3(Div(wsc.x, psc.x), Div(wsc.y, psc.y), Div(wsc.z, psc.z));
            }
            bool now = go.activeInHierarchy;
            if (!was && now) Engine.ActivateTree(go);
            else if (was && !now) Engine.DeactivateTree(go);
        }

        public Transform root { get { Transform t = this; while (!(t.parentT is null)) t = t.parentT; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; !(t is null); t = t.parentT) if (ReferenceEquals(t, p)) return true;
            return false;
        }
        public void DetachChildren() { foreach (Transform c in children.ToArray()) c.parent = null; }
        public int GetSiblingIndex() { return parentT is null ? 0 : parentT.children.IndexOf(this); }
        public void SetAsLastSibling() { if (!(parentT is null)) { parentT.children.Remove(this); parentT.children.Add(this); } }

        // FindChild (old name of Find): a direct child by name, or a path "A/B" below this transform.
        public Transform FindChild(string name) { return Find(name); }
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
                if (next is null) return null;
                t = next;
            }
            return t;
        }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class Collider : Component
    {
        bool on = true;
        public bool enabled { get { return on; } set { on = value; } }
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    // Sound state only: nothing is played.
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }
        public float playDelay { get; private set; }
        public void Play() { isPlaying = true; playDelay = 0f; }
        public void PlayDelayed(float delay) { isPlaying = true; playDelay = delay; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    // Particle state only: nothing is drawn.
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public bool isStopped { get { return !isPlaying && !isPaused; } }
        public void Play() { isPlaying = true; isPaused = false; }
        public void Play(bool withChildren) { Play(); }
        public void Stop() { isPlaying = false; isPaused = false; }
        public void Stop(bool withChildren) { Stop(); }
        public void Pause() { isPlaying = false; isPaused = true; }
        public void Clear() { }
    }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 1f;
        public int cullingMask { get; set; } = -1;
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in Engine.LiveObjects(typeof(Camera), false))
                {
                    if (!c.isActiveAndEnabled) continue;
                    if (c.tag == "MainCamera") return c;
                    if (first is null) first = c;
                }
                return first;
            }
        }
        // No projection: screen and world coordinates are the same.
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset(string name, byte[] bytes) { this.name = name; data = bytes ?? new byte[0]; }
        public byte[] bytes { get { return data; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { NextFrame, EndOfFrame, Seconds, Other }
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Wait wait;
        internal int readyFrame;
        internal float resumeTime;
        internal Coroutine other;
        internal bool Contains(IEnumerator e) { foreach (IEnumerator x in stack) if (ReferenceEquals(x, e)) return true; return false; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
