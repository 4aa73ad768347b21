// Stand-in for Unity's engine (not rebuilt): Object identity, fake null, Destroy, Instantiate (deep copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id;
        internal bool destroyed;
        string objName = "";

        public Object() { id = ++lastId; }

        public virtual string name { get { return objName; } set { objName = value; } }
        public int GetInstanceID() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public static void Destroy(Object obj) { if (!IsNull(obj)) EngineHost.QueueDestroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            // Unity applies this only to root objects or components on them; here a child target
            // marks its whole root hierarchy as kept.
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        /// <summary>
        /// The rotation argument is ignored, unlike Unity, which sets the copy's rotation.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null); }
    }

    // Deep copy of a GameObject hierarchy, as Instantiate does: serialisable fields copied,
    // references into the copied hierarchy mapped to the copies.
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly stubs = typeof(Object).Assembly;

        internal static Object Clone(Object original, Vector3? position)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            // An Object that is neither a GameObject nor a Component gets a fresh instance with no
            // fields copied, whereas Unity copies its serialised data.
            if (srcGo == null) return (Object)Activator.CreateInstance(original.GetType(), true);
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            EngineHost.silent++;
            GameObject copy;
            try
            {
                copy = CopyTree(srcGo, null, map, pairs);
                copy.name = srcGo.name + "(Clone)";
                copy.transform.localPosition = position ?? srcGo.transform.position;
                foreach (var p in pairs) CopyFields(p.Key, p.Value, map, 0);
            }
            finally { EngineHost.silent--; }
            if (!EngineHost.Quiet && copy.activeInHierarchy) EngineHost.Activate(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name);
            go.tag = src.tag; go.layer = src.layer; go.activeSelfField = src.activeSelfField;
            map[src] = go; map[src.transform] = go.transform;
            if (parent != null) go.transform.SetParentRaw(parent);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = go.AddComponent(c.GetType());
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (var ch in src.transform.children.ToArray())
                if (!ch.destroyed) CopyTree(ch.gameObject, go.transform, map, pairs);
            return go;
        }

        static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] r;
            if (fieldCache.TryGetValue(type, out r)) return r;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject)) continue;
                bool stub = t.Assembly == stubs;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
                    if (stub || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) list.Add(f);
                }
            }
            r = list.ToArray();
            fieldCache[type] = r;
            return r;
        }

        static bool DeepClass(Type t)
        {
            return t.IsClass && t != typeof(object) && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !typeof(Delegate).IsAssignableFrom(t)
                && !t.IsArray && !t.IsAbstract && ((t.Attributes & TypeAttributes.Serializable) != 0 || t.Assembly == stubs) && !t.IsGenericType && t.Assembly != typeof(object).Assembly;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in Fields(src.GetType()))
            {
                object v;
                if (Value(f.GetValue(src), f.FieldType, map, depth, out v)) f.SetValue(dst, v);
            }
        }

        static bool Ser(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            // A list or array whose element type is itself a list or array counts as serialisable
            // here, though Unity does not serialise nested collections.
            if (t.IsArray) return t.GetArrayRank() == 1 && Ser(t.GetElementType());
            return IsList(t) ? Ser(t.GetGenericArguments()[0]) : DeepClass(t);
        }

        // false: the type is not one Unity serialises: the copy keeps its own initial value
        static bool Value(object v, Type t, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = v;
            if (!Ser(t)) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t))
            {
                Object o = v as Object, m;
                if ((object)o != null && map.TryGetValue(o, out m)) result = m;
                return true;
            }
            if (depth > 7) return false;
            if (t.IsValueType)
            {
                if (v != null && (t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != stubs && !t.IsGenericType && t.Assembly != typeof(object).Assembly)
                    CopyFields(v, v, map, depth + 1); // v is already a boxed copy
                return true;
            }
            // A null array, list or class field stays null; Unity's serialiser gives an empty
            // collection or a new instance instead.
            if (v == null) return true;
            if (t.IsArray)
            {
                var et = t.GetElementType();
                var a = (Array)v;
                var na = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) { object e; Value(a.GetValue(i), et, map, depth + 1, out e); na.SetValue(e, i); }
                result = na;
                return true;
            }
            if (IsList(t))
            {
                var et = t.GetGenericArguments()[0];
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) { object e; Value(x, et, map, depth + 1, out e); nl.Add(e); }
                result = nl;
                return true;
            }
            // The runtime type is copied, so a derived instance survives; Unity serialises by the
            // field's declared type and would lose the subclass.
            var rt = v.GetType();
            object n;
            try { n = Activator.CreateInstance(rt, true); }
            catch (MissingMethodException) { n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(rt); }
            CopyFields(v, n, map, depth + 1);
            result = n;
            return true;
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
    }
}
