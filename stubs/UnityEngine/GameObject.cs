// Stand-in for Unity's engine (not rebuilt): GameObject (components, activation, tags).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal Transform tr;
        internal bool activeSelfField = true;
        internal bool keep;
        string tagName = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform();
            tr.go = this;
            comps.Add(tr);
            EngineHost.objects.Add(this);
        }

        /// <summary>
        /// Any string is stored; Unity throws when the tag is not defined.
        /// </summary>
        public string tag { get { return tagName; } set { tagName = value; } }
        /// <summary>
        /// Any int is stored; Unity takes only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfField; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (var t = tr; t != null; t = t.parentT) if (!t.go.activeSelfField) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value || destroyed) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            bool now = activeInHierarchy;
            if (was == now) return;
            if (now) { if (!EngineHost.Quiet) EngineHost.Activate(this); }
            else EngineHost.Deactivate(this);
        }

        public bool CompareTag(string tag) { return tagName == tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            EngineHost.Attached(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T && !c.destroyed) return (T)(object)c;
            return default(T);
        }
        public T GetComponentInChildren<T>()
        {
            // Returns a match on this object even when it is inactive, while Unity returns
            // components only from active objects here.
            T r = GetComponent<T>();
            if (r != null) return r;
            foreach (var ch in tr.children)
                if (ch.go.activeSelfField && !ch.destroyed) { r = ch.go.GetComponentInChildren<T>(); if (r != null) return r; }
            return default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(l, includeInactive);
            return l.ToArray();
        }
        void Collect<T>(List<T> l, bool inactive)
        {
            foreach (var c in comps) if (c is T && !c.destroyed) l.Add((T)(object)c);
            foreach (var ch in tr.children)
                if (!ch.destroyed && (inactive || ch.go.activeSelfField)) ch.go.Collect(l, inactive);
        }

        public void SendMessage(string methodName)
        {
            foreach (var c in comps.ToArray())
                if (c is MonoBehaviour && !c.destroyed) EngineHost.CallByName((MonoBehaviour)c, methodName);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in EngineHost.objects)
                if (!go.destroyed && go.tagName == tag && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
    }
}
