// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour, Transform and the built-in components.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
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

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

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
    }

    public class MonoBehaviour : Behaviour
    {
        // Stepped each frame after Update: resumes on the next frame after yield null, at the end of the frame after WaitForEndOfFrame.
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
    }

    public class Transform : Component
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

        // Setting parent keeps the local values (position, rotation, scale), as the game's code expects.
        public Transform parent
        {
            get { return parentT; }
            // Unlike this stub, Unity's parent setter keeps the world position, rotation and scale
            // and recomputes the local values to match.
            set { SetParent(value); }
        }
        void SetParent(Transform p)
        {
            if (Dead(p)) p = null;
            if (ReferenceEquals(p, parentT) || destroyed) return;
            if (!(p is null) && p.IsChildOf(this))
            {
                Engine.Log("Error: cannot make " + p.name + " the parent of its ancestor " + name);
                return;
            }
            bool was = go.activeInHierarchy;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            bool now = go.activeInHierarchy;
            if (!was && now) Engine.ActivateTree(go);
            else if (was && !now) Engine.DeactivateTree(go);
        }

        public Transform root { get { Transform t = this; while (!(t.parentT is null)) t = t.parentT; return t; } }
        bool IsChildOf(Transform p)
        {
            for (Transform t = this; !(t is null); t = t.parentT) if (ReferenceEquals(t, p)) return true;
            return false;
        }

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
    }

    public class Collider : Component
    {
        bool on = true;
        public bool enabled { get { return on; } set { on = value; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
    }

    // Sound state only: nothing is played.
    public class AudioSource : Behaviour
    {
        /// <summary>
        /// The value set is ignored and cannot be read back. Unity's pitch property stores the
        /// value and also has a getter.
        /// </summary>
        public float pitch { set { } }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void PlayDelayed(float delay) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    // Nothing is drawn.
    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    /// <summary>
    /// ScreenToWorldPoint gives back its argument unchanged. Unity's converts it through the
    /// camera's projection and position.
    /// </summary>
    public class Camera : Behaviour
    {
        // No projection: screen and world coordinates are the same.
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset(string name, byte[] bytes) { this.name = name; data = bytes ?? new byte[0]; }
        public byte[] bytes { get { return data; } }
    }

    public sealed class WaitForEndOfFrame { }

    sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done, endOfFrame;
        internal int readyFrame;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
