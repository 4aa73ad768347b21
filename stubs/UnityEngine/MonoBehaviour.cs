// Stand-in for Unity's engine (not rebuilt): MonoBehaviour, Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator cur;
        internal Stack<IEnumerator> outer;
        internal bool done;
        internal int readyFrame;
        internal double readyTime = -1;
        internal object waitOn;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        public bool isDone { get { return done; } }
        public bool allowSceneActivation { get; set; } = true;
    }

    internal sealed class InvokeEntry
    {
        internal MonoBehaviour owner;
        internal string name;
        internal double due;
        internal int frame;
        internal long seq;
        internal bool gone;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;
        internal Methods methods;
        internal List<Coroutine> myCoroutines;
        internal List<InvokeEntry> myInvokes;

        public MonoBehaviour() { }

        internal override void EnabledChanged()
        {
            if (EngineHost.Quiet || go == null || destroyed) return;
            if (enabledField) EngineHost.WakeEnable(this);
            else if (live) { live = false; EngineHost.Send(this, Methods.OnDisable); }
        }
        internal Methods M { get { return methods ?? (methods = EngineHost.MethodsOf(GetType())); } }

        // Invoke
        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time); }
        public bool IsInvoking(string methodName)
        {
            if (myInvokes != null) foreach (var e in myInvokes) if (e.name == methodName) return true;
            return false;
        }
        public bool IsInvoking() { return myInvokes != null && myInvokes.Count > 0; }
        public void CancelInvoke(string methodName)
        {
            if (myInvokes == null) return;
            for (int i = myInvokes.Count - 1; i >= 0; i--)
                if (myInvokes[i].name == methodName) { myInvokes[i].gone = true; myInvokes.RemoveAt(i); }
        }
        public void CancelInvoke()
        {
            if (myInvokes == null) return;
            foreach (var e in myInvokes) e.gone = true;
            myInvokes.Clear();
        }

        // Coroutines
        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCo(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = EngineHost.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                EngineHost.Print("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var e = (IEnumerator)EngineHost.Call(this, m, value == null ? null : new object[] { value });
            return e == null ? null : EngineHost.StartCo(this, e, methodName);
        }
        /// <summary>
        /// Stopping goes by name only; Unity also has StopCoroutine overloads taking the Coroutine
        /// or the IEnumerator.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            if (myCoroutines == null) return;
            foreach (var c in myCoroutines.ToArray()) if (c.name == methodName) EngineHost.EndCo(c);
        }
        public void StopAllCoroutines()
        {
            if (myCoroutines == null) return;
            foreach (var c in myCoroutines.ToArray()) EngineHost.EndCo(c);
        }
    }
}
