// Stand-in for Unity's engine (not rebuilt): Component, Behaviour and Transform (2D positions, no rotation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.tr; } }
        public override string name { get { return go == null ? base.name : go.name; } set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get { return go.tag; } }
        public bool CompareTag(string tag) { return go.CompareTag(tag); }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        public bool enabled
        {
            get { return enabledField; }
            set { if (enabledField == value) return; enabledField = value; EnabledChanged(); }
        }
        internal virtual void EnabledChanged() { }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos, scale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Vector3 lossyScale { get { return parentT == null ? scale : Vector3.Scale(parentT.lossyScale, scale); } }
        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.position + Vector3.Scale(parentT.lossyScale, localPos); }
            set
            {
                if (parentT == null) { localPos = value; return; }
                Vector3 s = parentT.lossyScale, d = value - parentT.position;
                localPos = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
            }
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 w = position;
            SetParentRaw(p);
            if (worldPositionStays) position = w;
        }
        internal void SetParentRaw(Transform p)
        {
            if (parentT == p) return;
            bool was = go.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            bool now = go.activeInHierarchy;
            if (was != now) { if (now) { if (!EngineHost.Quiet) EngineHost.Activate(go); } else EngineHost.Deactivate(go); }
        }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }

        public void Translate(Vector3 translation) { position = position + translation; }
        /// <summary>
        /// Both LookAt overloads leave the transform unchanged, unlike Unity, which turns it to
        /// face the target.
        /// </summary>
        public void LookAt(Transform target) { }
        public void LookAt(Vector3 worldPosition) { }

        /// <summary>
        /// Matches direct children by whole name only, so a path such as "a/b" finds nothing here,
        /// unlike Unity's Find, which follows slash-separated paths.
        /// </summary>
        public Transform Find(string name)
        {
            foreach (var c in children) if (c.go.name == name) return c;
            return null;
        }
        public Transform FindChild(string name) { return Find(name); }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
