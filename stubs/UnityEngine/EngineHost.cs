// Stand-in for Unity's engine (not rebuilt): the host-facing API, life-cycle messages, frames, scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    // Message methods of one MonoBehaviour type, found once by name (most-derived declaration).
    internal sealed class Methods
    {
        internal const int Awake = 0, OnEnable = 1, Start = 2, Update = 3, LateUpdate = 4, FixedUpdate = 5, OnDisable = 6,
            OnDestroy = 7, TriggerEnter = 8, TriggerStay = 9, TriggerExit = 10, Pause = 11, Quit = 12, LevelLoaded = 13;
        internal readonly MethodInfo[] m = new MethodInfo[14];
        internal readonly Dictionary<string, MethodInfo> byName = new Dictionary<string, MethodInfo>();
    }

    public static class EngineHost
    {
        public static TextWriter Out = Console.Out;
        public static void Print(string line) { Out.WriteLine(line); }
        public static float FrameTime = 0.02f;
        public static bool Building { get; private set; }
        public static SystemLanguage Language = SystemLanguage.English;
        public static bool QuitRequested;

        internal static int silent;
        internal static bool Quiet { get { return Building || silent > 0; } }
        internal static int frameCount;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<InvokeEntry> dueInvokes = new List<InvokeEntry>();
        static long invokeSeq;
        static bool dirty;
        static double fixedAcc;

        sealed class Scene { internal string name; internal int index; internal Action build; }
        static readonly List<Scene> scenes = new List<Scene>();
        static Scene pendingScene;
        static AsyncOperation pendingOp;

        // ---- host API ----
        public static void Reset(string dataDir, int seed)
        {
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.comps) c.destroyed = true; }
            foreach (var co in coroutines) co.done = true;
            foreach (var e in invokes) e.gone = true;
            objects.Clear(); behaviours.Clear(); colliders.Clear(); cameras.Clear(); pendingDestroy.Clear();
            coroutines.Clear(); invokes.Clear();
            Physics2D.ClearPairs();
            pendingScene = null; pendingOp = null; Building = false; silent = 0; frameCount = 0; fixedAcc = 0; dirty = false;
            Time.ResetTime();
            Random.InitState(seed);
            Input.Clear();
            Screen.width = 720; Screen.height = 1280;
            QuitRequested = false;
            Language = SystemLanguage.English;
            Application.ResetState(dataDir);
            PlayerPrefs.Load();
        }

        public static void RegisterScene(string name, int index, Action build)
        {
            scenes.RemoveAll(s => s.name == name || s.index == index);
            scenes.Add(new Scene { name = name, index = index, build = build });
        }

        public static void LoadScene(int index)
        {
            var s = scenes.Find(x => x.index == index);
            if (s == null) { Print("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
            pendingScene = null; pendingOp = null;
            DoLoad(s);
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < n; i++) Frame();
        }

        public static List<GameObject> AllObjects() { return objects.FindAll(g => !g.destroyed); }

        public static void SendApplicationPause(bool paused)
        {
            var args = new object[] { paused };
            foreach (var b in behaviours.ToArray())
                if (!b.destroyed && b.awoken && b.go.activeInHierarchy) Send(b, Methods.Pause, args);
            FlushDestroy();
        }
        public static void SendApplicationQuit()
        {
            foreach (var b in behaviours.ToArray())
                if (!b.destroyed && b.awoken && b.go.activeInHierarchy) Send(b, Methods.Quit);
            FlushDestroy();
        }
        public static void DeclareLayer(string name, int index) { LayerMask.layers[name] = index; }
        public static void IgnoreLayers(int a, int b) { Physics2D.IgnoreLayerCollision(a, b, true); }

        public static void Frame()
        {
            FlushDestroy();
            frameCount++;
            Time.BeginFrame(FrameTime);
            Input.BeginFrame();
            int n = behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                var b = behaviours[i];
                if (!b.started && b.live && !b.destroyed) { b.started = true; Send(b, Methods.Start); }
            }
            FlushDestroy();
            Each(Methods.Update);
            ResumeCoroutines();
            FlushDestroy();
            FireInvokes();
            FlushDestroy();
            Each(Methods.LateUpdate);
            // FixedUpdate and the physics step run here, after Update, coroutines, invokes and
            // LateUpdate, unlike Unity, which runs a frame's fixed steps before Update.
            if (Time.timeScale > 0f)
            {
                fixedAcc += Time.deltaTime;
                float fdt = Time.fixedDeltaTime;
                while (fixedAcc >= fdt - 1e-6)
                {
                    fixedAcc -= fdt;
                    Time.inFixed = true;
                    try { Each(Methods.FixedUpdate); Physics2D.Step(); }
                    finally { Time.inFixed = false; }
                    FlushDestroy();
                }
            }
            if (pendingScene != null && (pendingOp == null || pendingOp.allowSceneActivation))
            {
                var s = pendingScene; var op = pendingOp;
                pendingScene = null; pendingOp = null;
                DoLoad(s);
                if (op != null) op.done = true;
            }
            if (dirty)
            {
                dirty = false;
                objects.RemoveAll(g => g.destroyed);
                behaviours.RemoveAll(b => b.destroyed);
                colliders.RemoveAll(c => c.destroyed);
                cameras.RemoveAll(c => c.destroyed);
            }
        }

        static void Each(int msg)
        {
            int n = behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                var b = behaviours[i];
                if (!b.live || !b.started || b.destroyed) continue;
                var m = b.M.m[msg];
                if (m != null) Call(b, m, null);
            }
            FlushDestroy();
        }

        // ---- scenes ----
        internal static void RequestLoad(string name, int index, AsyncOperation op)
        {
            var s = name != null ? scenes.Find(x => x.name == name) : scenes.Find(x => x.index == index);
            if (s == null)
            {
                Print(name != null ? "Scene '" + name + "' couldn't be loaded because it has not been added to the build settings."
                    : "Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingScene = s; pendingOp = op;
        }
        internal static bool SceneExists(string name) { return scenes.Exists(x => x.name == name); }

        static void DoLoad(Scene s)
        {
            FlushDestroy();
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.tr.parentT == null && !go.keep) DestroyNow(go);
            int mark = objects.Count;
            Building = true;
            try { s.build(); }
            finally { Building = false; }
            Application.loadedLevel = s.index;
            Application.loadedLevelName = s.name;
            int end = objects.Count;
            for (int i = mark; i < end; i++)
            {
                var go = objects[i];
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour) WakeEnable((MonoBehaviour)c);
            }
            foreach (var b in behaviours.ToArray())
            {
                if (!b.live || b.destroyed) continue;
                var m = b.M.m[Methods.LevelLoaded];
                if (m != null) Call(b, m, m.GetParameters().Length == 1 ? new object[] { s.index } : null);
            }
            FlushDestroy();
        }

        // ---- life cycle ----
        internal static void Attached(Component c)
        {
            var b = c as MonoBehaviour;
            if (b != null) { behaviours.Add(b); if (!Quiet && c.go.activeInHierarchy) WakeEnable(b); }
            else if (c is Collider2D) colliders.Add((Collider2D)c);
            else if (c is Camera) cameras.Add((Camera)c);
        }

        internal static void Activate(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour) WakeEnable((MonoBehaviour)c);
            foreach (var ch in go.tr.children.ToArray()) if (ch.go.activeSelfField) Activate(ch.go);
        }

        internal static void WakeEnable(MonoBehaviour b)
        {
            if (b.destroyed || !b.go.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, Methods.Awake);
                if (b.destroyed || !b.go.activeInHierarchy) return;
            }
            if (b.enabledField && !b.live) { b.live = true; Send(b, Methods.OnEnable); }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.comps.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b != null)
                {
                    StopAll(b);
                    if (b.live) { b.live = false; if (!Quiet) Send(b, Methods.OnDisable); }
                }
                else if (c is Collider2D) ((Collider2D)c).gen++;
            }
            foreach (var ch in go.tr.children.ToArray()) if (ch.go.activeSelfField && !ch.destroyed) Deactivate(ch.go);
        }

        internal static void QueueDestroy(Object o) { if (!pendingDestroy.Contains(o)) pendingDestroy.Add(o); }
        static void FlushDestroy()
        {
            while (pendingDestroy.Count > 0)
            {
                var a = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in a) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            dirty = true;
            var go = o as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) Deactivate(go);
                if (!Quiet) SendOnDestroy(go);
                if (go.destroyed) return;
                if (go.tr.parentT != null) go.tr.parentT.children.Remove(go.tr);
                go.tr.parentT = null;
                MarkGone(go);
                return;
            }
            // A Transform is kept without any message, while Unity also keeps it but logs an
            // error.
            if (o is Transform) return;
            var c = o as Component;
            if (c == null) { o.destroyed = true; return; }
            var b = c as MonoBehaviour;
            if (b != null)
            {
                if (b.live) { b.live = false; if (!Quiet) Send(b, Methods.OnDisable); }
                if (b.awoken && !Quiet) Send(b, Methods.OnDestroy);
                StopAll(b); b.CancelInvoke();
            }
            else if (c is Collider2D) ((Collider2D)c).gen++;
            c.destroyed = true;
            c.go.comps.Remove(c);
        }

        static void SendOnDestroy(GameObject go)
        {
            foreach (var c in go.comps.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b != null && b.awoken && !b.destroyed) Send(b, Methods.OnDestroy);
            }
            foreach (var ch in go.tr.children.ToArray()) if (!ch.destroyed) SendOnDestroy(ch.go);
        }

        static void MarkGone(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.comps)
            {
                c.destroyed = true;
                var b = c as MonoBehaviour;
                if (b != null) { b.live = false; StopAll(b); b.CancelInvoke(); }
                else if (c is Collider2D) ((Collider2D)c).gen++;
            }
            foreach (var ch in go.tr.children) MarkGone(ch.go);
        }

        // ---- reflection ----
        static readonly Dictionary<Type, Methods> methodCache = new Dictionary<Type, Methods>();

        internal static Methods MethodsOf(Type t)
        {
            Methods r;
            if (methodCache.TryGetValue(t, out r)) return r;
            r = new Methods();
            string[] names = { "Awake", "OnEnable", "Start", "Update", "LateUpdate", "FixedUpdate", "OnDisable", "OnDestroy" };
            for (int i = 0; i < names.Length; i++) r.m[i] = FindMethod(t, names[i], 0);
            r.m[Methods.TriggerEnter] = FindMethod(t, "OnTriggerEnter2D", 1);
            r.m[Methods.TriggerStay] = FindMethod(t, "OnTriggerStay2D", 1);
            r.m[Methods.TriggerExit] = FindMethod(t, "OnTriggerExit2D", 1);
            r.m[Methods.Pause] = FindMethod(t, "OnApplicationPause", 1);
            r.m[Methods.Quit] = FindMethod(t, "OnApplicationQuit", 0);
            r.m[Methods.LevelLoaded] = FindMethod(t, "OnLevelWasLoaded", 1) ?? FindMethod(t, "OnLevelWasLoaded", 0);
            methodCache[t] = r;
            return r;
        }

        internal static MethodInfo FindMethod(Type t, string name, int args)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == args) return m;
            return null;
        }

        internal static MethodInfo ByName(MonoBehaviour b, string name)
        {
            var ms = b.M;
            MethodInfo m;
            if (!ms.byName.TryGetValue(name, out m)) ms.byName[name] = m = FindMethod(b.GetType(), name, 0);
            return m;
        }

        internal static void CallByName(MonoBehaviour b, string name)
        {
            var m = ByName(b, name);
            if (m != null) Call(b, m, null);
        }

        internal static void Send(MonoBehaviour b, int msg, object[] args = null)
        {
            var m = b.M.m[msg];
            if (m != null) Call(b, m, args);
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Report(e, m.DeclaringType.Name + "." + m.Name); return null; }
        }

        static void Report(Exception e, string where)
        {
            // Prints one line with the exception type, message and method only, unlike Unity,
            // which also logs the stack trace.
            Print("Exception: " + e.GetType().Name + ": " + e.Message + " (in " + where + ")");
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour b, string name, float t)
        {
            var e = new InvokeEntry { owner = b, name = name, due = Time.timeD + Math.Max(t, 0f), frame = frameCount + 1, seq = ++invokeSeq };
            invokes.Add(e);
            (b.myInvokes ?? (b.myInvokes = new List<InvokeEntry>())).Add(e);
        }

        static readonly Comparison<InvokeEntry> byDue = (x, y) => x.due != y.due ? x.due.CompareTo(y.due) : x.seq.CompareTo(y.seq);
        static readonly Predicate<InvokeEntry> invokeGone = e => e.gone;

        static void FireInvokes()
        {
            dueInvokes.Clear();
            int n = invokes.Count;
            double now = Time.timeD + 1e-5;
            for (int i = 0; i < n; i++)
            {
                var e = invokes[i];
                if (!e.gone && frameCount >= e.frame && now >= e.due) dueInvokes.Add(e);
            }
            if (dueInvokes.Count > 1) dueInvokes.Sort(byDue);
            foreach (var e in dueInvokes.ToArray())
            {
                if (e.gone) continue;
                e.gone = true;
                e.owner.myInvokes.Remove(e);
                if (e.owner.destroyed) continue;
                var m = ByName(e.owner, e.name);
                if (m == null) Print("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
                else Call(e.owner, m, null);
            }
            invokes.RemoveAll(invokeGone);
        }

        // ---- coroutines ----
        internal static Coroutine StartCo(MonoBehaviour b, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (b.destroyed || !b.go.activeInHierarchy)
            {
                Print("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = b, name = name, cur = routine };
            coroutines.Add(co);
            (b.myCoroutines ?? (b.myCoroutines = new List<Coroutine>())).Add(co);
            Step(co);
            return co;
        }

        internal static void EndCo(Coroutine co)
        {
            if (co.done) return;
            co.done = true;
            co.owner.myCoroutines.Remove(co);
        }

        static void StopAll(MonoBehaviour b)
        {
            if (b.myCoroutines == null || b.myCoroutines.Count == 0) return;
            foreach (var co in b.myCoroutines) co.done = true;
            b.myCoroutines.Clear();
        }

        static void Step(Coroutine co)
        {
            while (true)
            {
                bool moved;
                try { moved = co.cur.MoveNext(); }
                catch (Exception e) { Report(e, co.owner.GetType().Name + "." + (co.name ?? CoName(co.cur))); EndCo(co); return; }
                if (co.done) return;
                if (!moved)
                {
                    if (co.outer != null && co.outer.Count > 0) { co.cur = co.outer.Pop(); continue; }
                    EndCo(co);
                    return;
                }
                object y = co.cur.Current;
                var nested = y as IEnumerator;
                if (nested != null)
                {
                    (co.outer ?? (co.outer = new Stack<IEnumerator>())).Push(co.cur);
                    co.cur = nested;
                    continue;
                }
                co.readyFrame = frameCount + 1;
                co.readyTime = -1;
                co.waitOn = null;
                var w = y as WaitForSeconds;
                if (w != null) co.readyTime = Time.timeD + w.seconds;
                else if (y is Coroutine || y is WWW || y is AsyncOperation) co.waitOn = y;
                return;
            }
        }

        static string CoName(IEnumerator e)
        {
            string n = e.GetType().Name;
            int i = n.IndexOf('>');
            return n.StartsWith("<") && i > 0 ? n.Substring(1, i - 1) : n;
        }

        static bool Ready(Coroutine co)
        {
            if (frameCount < co.readyFrame) return false;
            if (co.readyTime >= 0 && Time.timeD + 1e-5 < co.readyTime) return false;
            var w = co.waitOn;
            if (w == null) return true;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is AsyncOperation) return ((AsyncOperation)w).done;
            if (w is WWW) return ((WWW)w).isDone;
            return true;
        }

        static readonly Predicate<Coroutine> coDone = c => c.done;

        static void ResumeCoroutines()
        {
            int n = coroutines.Count;
            for (int i = 0; i < n; i++)
            {
                var co = coroutines[i];
                if (!co.done && Ready(co)) Step(co);
            }
            coroutines.RemoveAll(coDone);
        }
    }
}
