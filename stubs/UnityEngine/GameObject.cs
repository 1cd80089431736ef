// Stand-in for Unity's GameObject, Component and Behaviour: components, activation, lookup and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal Transform tr;
        internal bool selfActive = true, keep, asset;

        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
            tr = new Transform();
            Attach(tr);
        }

        public GameObject gameObject => this;
        public Transform transform => tr;
        public bool activeSelf => selfActive;

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (Transform t = tr; t != null; t = t.parentT) if (!t.go.selfActive || t.go.asset) return false;
                return true;
            }
        }

        // Active ignoring whether the root is a host prefab (for GetComponentsInChildren on prefabs).
        internal bool activeInTree
        {
            get
            {
                for (Transform t = tr; t != null; t = t.parentT) if (!t.go.selfActive) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (destroyed || selfActive == value) return;
            selfActive = value;
            Refresh();
        }

        // Brings every MonoBehaviour of this hierarchy in line with its active/enabled state
        // (Awake on first activation, OnEnable/OnDisable, coroutines stopped when inactive).
        internal void Refresh()
        {
            var gos = new List<GameObject>();
            Collect(gos);
            foreach (GameObject g in gos)
            {
                bool active = g.activeInHierarchy;
                foreach (Component c in g.comps.ToArray())
                    if (c is MonoBehaviour mb)
                    {
                        if (!active) mb.StopAllCoroutines();
                        mb.RefreshState();
                    }
            }
        }

        internal void Collect(List<GameObject> list)
        {
            list.Add(this);
            foreach (Transform c in tr.children.ToArray()) c.go.Collect(list);
        }

        void Attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            scene.Add(c);
            if (c is MonoBehaviour mb) MonoBehaviour.all.Add(mb);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (r.m_Type0 != null && !r.m_Type0.IsAbstract && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            (c as MonoBehaviour)?.RefreshState();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in comps) if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var gos = new List<GameObject>();
            Collect(gos);
            var r = new List<T>();
            foreach (GameObject g in gos)
                if (includeInactive || g.activeInTree)
                    foreach (Component c in g.comps) if (c is T t) r.Add(t);
            return r.ToArray();
        }

        // Active objects only, in creation order; "a/b" names a child b of an object a.
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (Object o in scene)
            {
                if (!(o is GameObject g) || !g.activeInHierarchy) continue;
                Transform t = g.tr;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.go.name == parts[i]) { t = t.parentT; i--; }
                if (i < 0 && (!name.StartsWith("/") || t == null)) return g;
            }
            return null;
        }

        public void SendMessage(string methodName) => Send(methodName, false, null);
        public void SendMessage(string methodName, object value) => Send(methodName, true, value);

        /// <summary>
        /// A method name that no component declares is dropped silently here, unlike Unity, whose
        /// default SendMessageOptions.RequireReceiver logs an error when nothing receives the
        /// message.
        /// </summary>
        void Send(string methodName, bool hasArg, object value)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in comps.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Messages.Send(mb, methodName, hasArg, value);
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public string tag { get => go.tag; set => go.tag = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);

        // Called on each copy made by Instantiate, after its fields are copied and re-pointed.
        internal virtual void OnCloned() { }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                (this as MonoBehaviour)?.RefreshState();
            }
        }
    }
}
