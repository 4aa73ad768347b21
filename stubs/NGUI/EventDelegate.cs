// Replacement for NGUI's EventDelegate (and UIEventTrigger): a method bound by name on a behaviour, called with its parameters' values.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate {
    [Serializable]
    public class Parameter {
        public object value;
        public Type expectedType;
    }

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    [NonSerialized] MethodInfo mMethod;
    [NonSerialized] Parameter[] mParameters;

    public EventDelegate() { }
    public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

    public Parameter[] parameters { get { Bind(); return mParameters; } }

    bool Bind() {
        if (mMethod != null) return true;
        if (ReferenceEquals(mTarget, null) || mMethodName == null) return false;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = mTarget.GetType(); t != null && mMethod == null; t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(flags))
                if (m.Name == mMethodName) { mMethod = m; break; }
        if (mMethod == null) return false;
        ParameterInfo[] ps = mMethod.GetParameters();
        mParameters = new Parameter[ps.Length];
        for (int i = 0; i < ps.Length; i++) mParameters[i] = new Parameter { expectedType = ps[i].ParameterType };
        return true;
    }

    public bool Execute() {
        if (mTarget == null || !Bind()) return false;
        object[] args = new object[mParameters.Length];
        for (int i = 0; i < args.Length; i++) args[i] = mParameters[i].value;
        mMethod.Invoke(mTarget, BindingFlags.DoNotWrapExceptions, null, args, null);
        return true;
    }

    public static void Set(List<EventDelegate> list, EventDelegate del) {
        list.Clear();
        if (del != null) list.Add(del);
    }
}

public class UIEventTrigger : MonoBehaviour {
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();
    public List<EventDelegate> onClick = new List<EventDelegate>();
}
