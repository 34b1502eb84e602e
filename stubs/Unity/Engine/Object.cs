// Stand-in for the Unity engine: Object (null semantics of destroyed objects, Instantiate, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value ?? ""; } }

        internal static bool Dead(Object o) { return o is null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = Dead(a), bn = Dead(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object other) { return other is null ? destroyed : ReferenceEquals(this, other); }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // Destroyed at the end of the frame (after delay seconds of game time).
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (Dead(obj)) return;
            Engine.pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!Dead(go)) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.LiveObjects(type, false)) return o;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        // Clones a GameObject tree (or the tree of a component, returning the matching component).
        public static Object Instantiate(Object original)
        {
            if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot is null)
            {
                Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
                new Cloner(new Dictionary<object, object>()).CopyFields(original, copy, typeof(object));
                copy.destroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            using (Engine.Loading())
            {
                root = CloneTree(srcRoot, null, map);
                root.name = srcRoot.name + "(Clone)";
                var cloner = new Cloner(map);
                foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                    if (pair.Key is Component src && !(src is Transform))
                        cloner.CopyFields(src, pair.Value, typeof(Component));
            }
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name);
            map[src] = go;
            map[src.transform] = go.transform;
            go.layer = src.layer;
            go.activeSelfFlag = src.activeSelfFlag;
            Transform t = go.transform, st = src.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            if (parent != null) t.parent = parent;
            foreach (Component c in src.components.ToArray())
                if (!(c is Transform) && !c.destroyed)
                    map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in st.children.ToArray())
                if (!child.destroyed) CloneTree(child.gameObject, t, map);
            return go;
        }

        // Copies instance fields, remapping references into the cloned tree and deep-copying plain serializable data.
        sealed class Cloner
        {
            readonly Dictionary<object, object> map;
            readonly Dictionary<object, object> plain = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

            public Cloner(Dictionary<object, object> map) { this.map = map; }

            static List<FieldInfo> Fields(Type t, Type stop)
            {
                lock (fieldCache)
                {
                    if (fieldCache.TryGetValue(t, out List<FieldInfo> list)) return list;
                    list = new List<FieldInfo>();
                    for (Type k = t; k != null && k != stop && k != typeof(object) && k != typeof(Object)
                         && k != typeof(Behaviour) && k != typeof(MonoBehaviour); k = k.BaseType)
                        foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            list.Add(f);
                    fieldCache[t] = list;
                    return list;
                }
            }

            public void CopyFields(object src, object dst, Type stop)
            {
                if (src is Behaviour b) ((Behaviour)dst).enabledFlag = b.enabledFlag;
                // Every instance field declared below the stop classes is copied, private and
                // [NonSerialized] ones too; Unity's Instantiate copies only serialized fields and
                // leaves the others at what the new object's own initialisers give.
                foreach (FieldInfo f in Fields(src.GetType(), stop))
                    f.SetValue(dst, Map(f.GetValue(src)));
            }

            object Map(object v)
            {
                if (v is null || v is string || v.GetType().IsValueType) return v;
                if (v is Object o) return map.TryGetValue(o, out object m) ? m : v;
                // Two fields that point to one plain object still share one copy through this map;
                // Unity's serializer writes such objects inline, so each field of a clone gets its
                // own copy.
                if (plain.TryGetValue(v, out object done)) return done;
                Type t = v.GetType();
                if (v is Array arr)
                {
                    Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                    plain[v] = copy;
                    for (int i = 0; i < arr.Length; i++) copy.SetValue(Map(arr.GetValue(i)), i);
                    return copy;
                }
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var list = (IList)Activator.CreateInstance(t);
                    plain[v] = list;
                    foreach (object e in (IList)v) list.Add(Map(e));
                    return list;
                }
                if (t.IsSerializable && !(v is Delegate) && (t.Namespace == null || !t.Namespace.StartsWith("System")))
                {
                    object copy = RuntimeHelpers.GetUninitializedObject(t);
                    plain[v] = copy;
                    CopyFields(v, copy, typeof(object));
                    return copy;
                }
                // Other objects, such as dictionaries or plain delegates, stay shared with the
                // original in this stub; Unity does not serialize them, so its clone does not get
                // the original's instance.
                return v;
            }
        }
    }
}
