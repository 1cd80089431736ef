// Stand-in for Unity's Object: null-on-destroy comparison, deferred Destroy, Instantiate and the Find functions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // Every GameObject and Component, in creation order (destroyed ones are dropped at the end of a frame).
        internal static readonly List<Object> scene = new List<Object>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal bool destroyed, dying;
        string m_name = "";

        public string name
        {
            get => this is Component c ? c.go?.name : m_name;
            set { if (this is Component c && c.go != null) c.go.name = value; else m_name = value; }
        }

        internal static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

        // Destroy takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (IsNull(obj) || obj.dying) return;
            obj.dying = true;
            pendingDestroy.Add(obj);
        }
        public static void DestroyObject(Object obj) => Destroy(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.go;
            if (IsNull(g)) return;
            Transform t = g.tr;
            while (t.parentT != null) t = t.parentT;
            t.go.keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in scene) if (type.IsInstanceOfType(o) && InScene(o)) return o;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (Object o in scene) if (type.IsInstanceOfType(o) && InScene(o)) found.Add(o);
            Array a = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
            return (Object[])a;
        }
        public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));

        static bool InScene(Object o) =>
            !o.destroyed && (o is GameObject g ? g.activeInHierarchy : o is Component c && c.go.activeInHierarchy);

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, false, default, default);
        public static Object Instantiate(Object original) => Clone(original, false, default, default);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Clone(original, true, position, rotation);

        // Copies the hierarchy and every component field by field, then points references that led
        // into the original hierarchy at the copies. Arrays and List<> fields get their own copies.
        static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                // An Object outside any GameObject gets a shallow MemberwiseClone here, whereas
                // Unity copies its serialized data into a new instance.
                Object copy = (Object)original.MemberwiseClone();
                copy.dying = false;
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var gos = new List<GameObject>();
            src.Collect(gos);
            var made = new List<Object>();
            // Every field is copied, private and non-serialized ones included, unlike Unity, whose
            // Instantiate copies only serialized fields and leaves the others at their initial
            // values.
            foreach (GameObject g in gos)
            {
                var cg = (GameObject)g.MemberwiseClone();
                cg.dying = cg.keep = cg.asset = false;
                map[g] = cg; made.Add(cg);
                foreach (Component c in g.comps)
                {
                    var cc = (Component)c.MemberwiseClone();
                    cc.dying = false;
                    if (cc is MonoBehaviour mb) mb.awoken = mb.started = mb.onState = false;
                    map[c] = cc; made.Add(cc);
                }
            }
            foreach (Object o in made)
                foreach (FieldInfo f in Fields(o.GetType()))
                {
                    object v = f.GetValue(o), nv = Remap(v, map);
                    if (!ReferenceEquals(v, nv)) f.SetValue(o, nv);
                }
            var root = (GameObject)map[src];
            root.name = src.name + "(Clone)";
            root.tr.parentT = null;
            root.tr.lp = place ? position : src.tr.position;
            root.tr.lr = Quaternion.Normalized(place ? rotation : src.tr.rotation);
            foreach (Object o in made)
            {
                scene.Add(o);
                if (o is MonoBehaviour mb) MonoBehaviour.all.Add(mb);
            }
            foreach (Object o in made) (o as Component)?.OnCloned();
            root.Refresh();
            return map[original];
        }

        /// <summary>
        /// Only Objects in the copied hierarchy, arrays and List&lt;&gt; fields are remapped; any
        /// other reference field, such as a plain class instance, stays shared with the original,
        /// whereas Unity gives each copy its own instance of a serialized class field.
        /// </summary>
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object n) ? n : v;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++)
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object n)) copy.SetValue(n, i);
                return copy;
            }
            Type t = v?.GetType();
            if (t != null && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) copy.Add(e is Object eo && map.TryGetValue(eo, out Object n) ? n : e);
                return copy;
            }
            return v;
        }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
        static List<FieldInfo> Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.FieldType.IsValueType) list.Add(f);
            return fieldCache[type] = list;
        }

        // Sends OnDisable/OnDestroy and removes the object (a GameObject with all its children) now.
        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            // A Transform passed here is ignored silently, unlike Unity, which logs an error that
            // a Transform cannot be destroyed.
            if (o is GameObject g)
            {
                var gos = new List<GameObject>();
                g.Collect(gos);
                foreach (GameObject x in gos)
                    foreach (Component c in x.comps.ToArray()) (c as MonoBehaviour)?.Kill();
                g.tr.parentT?.children.Remove(g.tr);
                g.tr.parentT = null;
                foreach (GameObject x in gos)
                {
                    x.destroyed = true;
                    foreach (Component c in x.comps) c.destroyed = true;
                }
            }
            else if (o is Transform) { }
            else if (o is Component c)
            {
                (c as MonoBehaviour)?.Kill();
                c.go?.comps.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        internal static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }
    }
}
