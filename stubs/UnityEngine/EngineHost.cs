// Stands in for the Unity player itself: the object registry, the script lifecycle (Awake, OnEnable, Start, Update,
// LateUpdate, FixedUpdate, OnDisable, OnDestroy), coroutines, Invoke, deferred Destroy, scene loading and the frame loop.
// The host program (play/) and the tests drive it through the public members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Exceptions thrown by script callbacks, as "Type: message (Class.Method)".</summary>
        public static readonly List<string> Errors = new List<string>();
        /// <summary>Name of the scene built last ("" before any).</summary>
        public static string ActiveScene { get; private set; } = "";

        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Scripts = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, double time)> s_PendingDestroy = new List<(Object, double)>();
        internal static readonly List<AsyncOperation> s_AsyncOps = new List<AsyncOperation>();
        static int s_Serial;
        internal static int s_Building;       // > 0 while a scene builder runs (Awake/OnEnable deferred)
        static string s_BuildingScene;
        static bool s_InFrame, s_InEndOfFrame, s_Loading;
        static string s_PendingScene;
        internal static int s_FrameIndex;

        sealed class InvokeEntry { public MonoBehaviour mb; public string name; public double due; public float repeat; public int readyFrame; }

        // ---------------------------------------------------------------- host API
        public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

        /// <summary>A prefab asset: never awakened or updated, not in any scene; destroyed with the scene whose build made it
        /// (unless a surviving object still references it).</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.m_IsPrefab = true;
            go.m_PrefabScene = s_Building > 0 ? s_BuildingScene : null;
            return go;
        }

        /// <summary>All live GameObjects in scenes (including DontDestroyOnLoad ones), not prefabs.</summary>
        public static List<GameObject> Objects => LiveObjects().ToList();
        /// <summary>First live component of type T on an active object (creation order), or null.</summary>
        public static T Find<T>(bool includeInactive = false) where T : class
        {
            foreach (var g in LiveObjects())
                if (includeInactive || g.activeInHierarchy)
                    foreach (var c in g.m_Components) if (!c.m_Destroyed && c is T t) return t;
            return null;
        }
        /// <summary>All live components of type T on active objects (creation order).</summary>
        public static List<T> FindAll<T>(bool includeInactive = false) where T : class
        {
            var l = new List<T>();
            foreach (var g in LiveObjects())
                if (includeInactive || g.activeInHierarchy)
                    foreach (var c in g.m_Components) if (!c.m_Destroyed && c is T t) l.Add(t);
            return l;
        }

        /// <summary>Runs one frame: 1/60 s real time, Time.deltaTime = timeScale/60.</summary>
        public static void Frame()
        {
            if (s_InFrame) throw new InvalidOperationException("EngineHost.Frame called from inside a frame");
            s_InFrame = true;
            s_FrameIndex++;
            try
            {
                Time.BeginFrame();
                Input.BeginFrame();
                // Load progress is not measured here. Each frame adds 0.3, up to 0.9, so an
                // operation at 0 reads 0.3, then 0.6, then 0.9, and its scene is built after that
                // third frame if allowSceneActivation is true. In Unity, progress follows the real
                // load.
                foreach (var op in s_AsyncOps) if (!op.m_Done && op.m_Progress < 0.9f) op.m_Progress = Math.Min(0.9f, op.m_Progress + 0.3f);

                StartPass();
                while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-7)
                {
                    Time.s_FixedTime += Time.fixedDeltaTime;
                    Time.s_InFixed = true;
                    try { UpdatePass("FixedUpdate"); Physics2D.Simulate(Time.fixedDeltaTime); } finally { Time.s_InFixed = false; }
                }
                UpdatePass("Update");
                InvokePass();
                CoroutinePass(false);
                Physics2D.StepTriggers();
                UpdatePass("LateUpdate");
                s_InEndOfFrame = true;
                try { CoroutinePass(true); } finally { s_InEndOfFrame = false; }
                DestroyPass();
                Compact();
                Input.EndFrame();
            }
            finally { s_InFrame = false; }
            SceneLoadsAtEndOfFrame();
        }

        /// <summary>Runs round(seconds * 60) frames.</summary>
        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds * 60.0);
            for (int i = 0; i < n; i++) Frame();
        }

        /// <summary>Destroys every object (scene, DontDestroyOnLoad, prefabs), resets Time, Input, Screen, Application,
        /// drops the PlayerPrefs cache, clears Errors. Scene registrations stay.</summary>
        public static void Reset()
        {
            foreach (var g in s_Objects.ToArray()) if (!g.m_Destroyed && g.m_Transform.m_Parent == null) DestroyNow(g);
            foreach (var g in s_Objects) { foreach (var c in g.m_Components) c.m_Destroyed = true; g.m_Destroyed = true; }
            s_Objects.Clear(); s_Scripts.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_PendingDestroy.Clear(); s_AsyncOps.Clear();
            s_PendingScene = null; s_Building = 0; s_Loading = false; s_InFrame = false; s_InEndOfFrame = false;
            s_FrameIndex = 0;
            ActiveScene = "";
            Time.ResetState(); Input.ResetState(); Screen.ResetState(); Application.ResetState(); Physics2D.ResetState(); Camera.ResetState();
            PlayerPrefs.DropCache();
            Errors.Clear();
        }

        // ---------------------------------------------------------------- registry
        internal static bool IsEngineType(Type t) => t.Assembly == typeof(EngineHost).Assembly;
        internal static void RegisterObject(GameObject go) { go.m_Serial = ++s_Serial; s_Objects.Add(go); }
        internal static IEnumerable<GameObject> LiveObjects()
        {
            for (int i = 0; i < s_Objects.Count; i++) { var g = s_Objects[i]; if (!g.m_Destroyed && !g.IsAsset) yield return g; }
        }
        internal static int RootIndex(Transform t)
        {
            int i = 0;
            foreach (var g in s_Objects) { if (g.m_Destroyed || g.m_Transform.m_Parent != null) continue; if (g.m_Transform == t) return i; i++; }
            return 0;
        }
        internal static GameObject FindByName(string name)
        {
            if (name == null) return null;
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/');
                int k = parts.IndexOf('/');
                string rootName = k < 0 ? parts : parts.Substring(0, k);
                foreach (var g in LiveObjects())
                {
                    if (g.m_Transform.m_Parent != null || g.name != rootName) continue;
                    var t = k < 0 ? g.m_Transform : g.m_Transform.Find(parts.Substring(k + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                if (name.StartsWith("/")) return null;
            }
            foreach (var g in LiveObjects()) if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go is null || go.m_Destroyed) throw new NullReferenceException("AddComponent on a destroyed GameObject");
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
            { Debug.LogError("AddComponent: '" + type + "' is not a component type that can be added"); return null; }
            if (type == typeof(Transform)) return go.m_Transform;
            if (type == typeof(RectTransform)) return go.m_Transform as RectTransform ?? ReplaceTransform(go);
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && !req.IsAbstract && !HasComponent(go, req)) AddComponent(go, req);
            var c = (Component)Activator.CreateInstance(type, true);
            go.Attach(c);
            c.m_Serial = ++s_Serial;
            c.m_Filled = s_Building == 0;
            Physics2D.Register(c);
            if (c is MonoBehaviour mb)
            {
                s_Scripts.Add(mb);
                Activate(mb);
            }
            return c;
        }
        internal static void RegisterClone(Component c)
        {
            c.m_Serial = ++s_Serial;
            c.m_Filled = s_Building == 0;
            Physics2D.Register(c);
            if (c is MonoBehaviour mb) s_Scripts.Add(mb);
        }
        static bool HasComponent(GameObject go, Type t) { foreach (var c in go.m_Components) if (!c.m_Destroyed && t.IsInstanceOfType(c)) return true; return false; }

        static RectTransform ReplaceTransform(GameObject go)
        {
            var old = go.m_Transform;
            var rt = new RectTransform { m_LocalPosition = old.m_LocalPosition, m_LocalRotation = old.m_LocalRotation, m_LocalScale = old.m_LocalScale };
            rt.m_GameObject = go; rt.m_Serial = old.m_Serial;
            rt.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            rt.m_Children.AddRange(old.m_Children);
            foreach (var ch in rt.m_Children) ch.m_Parent = rt;
            go.m_Components[go.m_Components.IndexOf(old)] = rt;
            go.m_Transform = rt;
            old.m_Destroyed = true;
            return rt;
        }

        // ---------------------------------------------------------------- lifecycle
        static bool Eligible(GameObject go) => s_Building == 0 && go != null && !go.m_Destroyed && go.activeInHierarchy && !go.IsAsset;

        internal static void Activate(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || !Eligible(mb.m_GameObject)) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            RefreshEnabled(mb);
        }

        internal static void RefreshEnabled(Behaviour b)
        {
            if (s_Building > 0) return;     // settled by ActivatePending after the build
            bool want = !b.m_Destroyed && b.m_Enabled && Eligible(b.m_GameObject);
            var mb = b as MonoBehaviour;
            if (mb != null && !mb.m_Awoken) { if (want) Activate(mb); return; }
            if (want && !b.m_Live) { b.m_Live = true; if (mb != null) Call(mb, "OnEnable"); }
            else if (!want && b.m_Live) { b.m_Live = false; if (mb != null) Call(mb, "OnDisable"); }
        }

        internal static void ActivationChanged(GameObject go)
        {
            if (s_Building > 0 || go.IsAsset) return;
            var list = new List<GameObject>();
            Subtree(go, list);
            foreach (var g in list)
                foreach (var c in g.m_Components.ToArray())
                {
                    if (!(c is Behaviour b) || c.m_Destroyed) continue;
                    if (g.activeInHierarchy) { if (b is MonoBehaviour mb) Activate(mb); else RefreshEnabled(b); }
                    else
                    {
                        RefreshEnabled(b);
                        if (b is MonoBehaviour mb2) StopCoroutines(mb2, co => true);
                    }
                }
        }

        static void Subtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (var ch in go.m_Transform.m_Children.ToArray()) Subtree(ch.m_GameObject, list);
        }

        /// <summary>After a build: Awake/OnEnable for every not-yet-awoken script on an active scene object, in creation order;
        /// scripts that lived through the build (DontDestroyOnLoad) get OnEnable/OnDisable for what the builder changed.</summary>
        static void ActivatePending()
        {
            foreach (var mb in s_Scripts.ToArray())
            {
                if (mb.m_Destroyed) continue;
                if (!mb.m_Awoken) { Activate(mb); continue; }
                RefreshEnabled(mb);
                if (!mb.m_GameObject.activeInHierarchy) StopCoroutines(mb, co => true);
            }
        }

        // ---------------------------------------------------------------- callbacks by name
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (s_Methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == paramCount && !mi.ContainsGenericParameters) { m = mi; break; }
                if (m != null) break;
            }
            s_Methods[key] = m;
            return m;
        }

        internal static bool Call(MonoBehaviour mb, string name)
        {
            var m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return false;
            InvokeMethod(mb, m, null);
            return true;
        }
        /// <summary>Calls name(arg) or, failing that, name().</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg)
        {
            var m = FindMethod(mb.GetType(), name, 1);
            if (m != null) { InvokeMethod(mb, m, new[] { arg }); return true; }
            return Call(mb, name);
        }
        static void InvokeMethod(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                var r = m.Invoke(mb, args);
                // Any callback that returns an IEnumerator is run as a coroutine here, Update and
                // LateUpdate included; Unity does this for Start and some messages, but it reports
                // an error when Update is a coroutine.
                if (r is IEnumerator e && !mb.m_Destroyed) StartCoroutine(mb, e, m.Name);
            }
            catch (TargetInvocationException ex) { Report(ex.InnerException ?? ex, mb.GetType().Name + "." + m.Name); }
            catch (Exception ex) { Report(ex, mb.GetType().Name + "." + m.Name); }
        }

        internal static void Report(Exception ex, string where)
        {
            string line = ex.GetType().Name + ": " + ex.Message + (where != null ? " (" + where + ")" : "");
            Errors.Add(line);
            var st = (ex.StackTrace ?? "").Split('\n').Where(l => !l.Contains("System.Reflection") && !l.Contains("System.RuntimeMethodHandle")).Take(6);
            Console.Error.WriteLine("Exception: " + line + "\n" + string.Join("\n", st).TrimEnd());
        }

        internal static bool SendMessage(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool any = false;
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                    any |= value != null ? Call(mb, name, value) : Call(mb, name) || Call(mb, name, (object)null);
            return any;
        }

        // ---------------------------------------------------------------- passes
        static void StartPass()
        {
            foreach (var mb in s_Scripts.ToArray())
                if (mb.m_Live && !mb.m_Started && !mb.m_Destroyed) { mb.m_Started = true; Call(mb, "Start"); }
        }
        static void UpdatePass(string name)
        {
            foreach (var mb in s_Scripts.ToArray())
            {
                if (!mb.m_Live || !mb.m_Started || mb.m_Destroyed) continue;
                var m = FindMethod(mb.GetType(), name, 0);
                if (m != null) InvokeMethod(mb, m, null);
            }
        }

        // ---------------------------------------------------------------- Invoke
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
        {
            if (FindMethod(mb.GetType(), name, 0) == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called."); return; }
            s_Invokes.Add(new InvokeEntry { mb = mb, name = name, due = Time.s_Time + Math.Max(0f, time), repeat = repeat, readyFrame = s_FrameIndex + 1 });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string name) => s_Invokes.RemoveAll(e => e.mb == (object)mb && (name == null || e.name == name));
        internal static bool IsInvoking(MonoBehaviour mb, string name) => s_Invokes.Exists(e => e.mb == (object)mb && (name == null || e.name == name));
        static void InvokePass()
        {
            foreach (var e in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(e)) continue;
                if (e.mb.m_Destroyed) { s_Invokes.Remove(e); continue; }
                if (s_FrameIndex < e.readyFrame || Time.s_Time < e.due - 1e-5) continue;
                if (e.repeat > 0f) { e.due += e.repeat; e.readyFrame = s_FrameIndex + 1; } else s_Invokes.Remove(e);
                Call(e.mb, e.name);
            }
        }

        // ---------------------------------------------------------------- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            // While a scene builder runs, Eligible is false for every object, so a coroutine
            // started then is refused with the inactive-object error even on an active object;
            // Unity lets an active object start one at any time.
            if (mb.m_Destroyed || !Eligible(mb.m_GameObject))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = mb, m_Root = routine, m_MethodName = methodName };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (var co in s_Coroutines) if (!co.m_Done && co.m_Owner == (object)mb && which(co)) co.m_Done = true;
        }

        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                if (co.m_Owner.m_Destroyed) { co.m_Done = true; return; }
                var top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { Report(ex, co.m_Owner.GetType().Name + " coroutine " + (co.m_MethodName ?? Describe(co.m_Root))); Finish(co); return; }
                if (co.m_Done) return;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                var cur = top.Current;
                if (cur is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
                if (cur is Coroutine other && other.m_Done) continue;
                co.m_Wait = cur;
                co.m_ReadyFrame = s_FrameIndex + 1;
                if (cur is WaitForSeconds w) co.m_ReadyTime = Time.s_Time + w.m_Seconds;
                else if (cur is WaitForEndOfFrame && s_InFrame && !s_InEndOfFrame) co.m_ReadyFrame = s_FrameIndex;
                return;
            }
        }
        static string Describe(IEnumerator e) { var n = e.GetType().Name; int a = n.IndexOf('<'), b = n.IndexOf('>'); return a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n; }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            foreach (var w in s_Coroutines.ToArray()) if (!w.m_Done && w.m_Wait == co) Step(w);
        }

        static void CoroutinePass(bool endOfFrame)
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (co.m_Owner.m_Destroyed) { co.m_Done = true; continue; }
                var w = co.m_Wait;
                bool ready;
                if (w is WaitForEndOfFrame) ready = endOfFrame && s_FrameIndex >= co.m_ReadyFrame;
                else if (endOfFrame) ready = false;
                else if (w is WaitForSeconds) ready = s_FrameIndex >= co.m_ReadyFrame && Time.s_Time >= co.m_ReadyTime - 1e-5;
                else if (w is AsyncOperation op) ready = op.m_Done;
                else if (w is Coroutine c) ready = c.m_Done;
                else ready = s_FrameIndex >= co.m_ReadyFrame;
                if (ready) { co.m_Wait = null; Step(co); }
            }
        }

        // ---------------------------------------------------------------- Destroy
        internal static void ScheduleDestroy(Object obj, float t) => s_PendingDestroy.Add((obj, Time.s_Time + Math.Max(0f, t)));

        static void DestroyPass()
        {
            if (s_PendingDestroy.Count == 0) return;
            foreach (var p in s_PendingDestroy.ToArray())
            {
                if (p.obj.m_Destroyed) { s_PendingDestroy.Remove(p); continue; }
                if (Time.s_Time < p.time - 1e-5) continue;
                s_PendingDestroy.Remove(p);
                DestroyNow(p.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                if (go.m_Dying) return;
                var list = new List<GameObject>();
                Subtree(go, list);
                foreach (var g in list) g.m_Dying = true;
                foreach (var g in list)
                    foreach (var c in g.m_Components.ToArray())
                        if (c is Behaviour b && b.m_Live) { b.m_Live = false; if (b is MonoBehaviour mb) Call(mb, "OnDisable"); }
                foreach (var g in list)
                    foreach (var c in g.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Call(mb, "OnDestroy");
                foreach (var g in list)
                {
                    foreach (var c in g.m_Components) Kill(c);
                    g.m_Destroyed = true;
                }
                go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
            }
            else if (obj is Component comp)
            {
                // A Transform is silently left alone here; Unity logs an error saying a Transform
                // can't be destroyed and points to destroying its GameObject.
                if (comp is Transform) return;
                if (comp is Behaviour b && b.m_Live) { b.m_Live = false; if (b is MonoBehaviour mb) Call(mb, "OnDisable"); }
                if (comp is MonoBehaviour mb2 && mb2.m_Awoken && !mb2.m_Destroyed) Call(mb2, "OnDestroy");
                Kill(comp);
                comp.m_GameObject?.m_Components.Remove(comp);
            }
            else obj.m_Destroyed = true;
        }

        static void Kill(Component c)
        {
            c.m_Destroyed = true;
            if (c is MonoBehaviour mb)
            {
                foreach (var co in s_Coroutines) if (co.m_Owner == (object)mb) co.m_Done = true;
                s_Invokes.RemoveAll(e => e.mb == (object)mb);
            }
        }

        static void Compact()
        {
            s_Objects.RemoveAll(g => g.m_Destroyed);
            s_Scripts.RemoveAll(m => m.m_Destroyed);
            s_Coroutines.RemoveAll(c => c.m_Done);
            s_AsyncOps.RemoveAll(o => o.m_Done);
        }

        // ---------------------------------------------------------------- scenes
        internal static void RequestLoad(string name)
        {
            // Outside a frame and outside a load, the scene is built at once, before this call
            // returns; Unity's LoadScene always completes in the next frame. Inside a frame, the
            // load waits until that frame ends.
            if (s_InFrame || s_Loading) s_PendingScene = name;
            else LoadNow(name);
        }

        static void SceneLoadsAtEndOfFrame()
        {
            foreach (var op in s_AsyncOps.ToArray())
            {
                if (op.m_Done || op.m_Progress < 0.9f || !op.allowSceneActivation) continue;
                LoadNow(op.m_Scene);
                op.m_Done = true; op.m_Progress = 1f;
                op.RaiseCompleted();
            }
            if (s_PendingScene != null) { var n = s_PendingScene; s_PendingScene = null; LoadNow(n); }
        }

        static void LoadNow(string name)
        {
            if (!s_Scenes.TryGetValue(name, out var build))
            {
                string msg = "Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.";
                Errors.Add(msg);
                Console.Error.WriteLine("Error: " + msg);
                return;
            }
            s_Loading = true;
            try
            {
                UnloadScene();
                ActiveScene = name;
                Time.s_LevelLoadTime = Time.s_Time;
                s_Building++;
                s_BuildingScene = name;
                try { build(); }
                catch (Exception ex) { Report(ex, "scene builder '" + name + "'"); }
                try { Placeholders.FillAll(); }
                catch (Exception ex) { Report(ex, "placeholders of '" + name + "'"); }
                finally { s_Building--; s_BuildingScene = null; }
                ActivatePending();
            }
            finally { s_Loading = false; }
            Compact();
            if (s_PendingScene != null) { var n = s_PendingScene; s_PendingScene = null; LoadNow(n); }
        }

        static void UnloadScene()
        {
            var roots = s_Objects.Where(g => !g.m_Destroyed && g.m_Transform.m_Parent == null).ToList();
            var keep = new HashSet<GameObject>();
            foreach (var r in roots) if (r.m_DontDestroy) keep.Add(r);
            bool changed = true;
            while (changed)
            {
                changed = false;
                foreach (var r in roots)
                {
                    if (keep.Contains(r)) continue;
                    bool k = false;
                    if (r.m_Placeholder && r.m_PlaceholderOwner != null && !r.m_PlaceholderOwner.m_Destroyed && keep.Contains(r.m_PlaceholderOwner.m_GameObject.Root)) k = true;
                    if (r.m_IsPrefab && (r.m_PrefabScene == null || Placeholders.IsReferencedFrom(r, keep))) k = true;
                    if (k) { keep.Add(r); changed = true; }
                }
            }
            foreach (var r in roots) if (!keep.Contains(r)) DestroyNow(r);
            s_PendingDestroy.RemoveAll(p => p.obj.m_Destroyed);
            Camera.ResetState();
        }

        /// <summary>Blank placeholders carry a RectTransform (a Transform too), so growing one never replaces a held transform.</summary>
        internal static GameObject NewPlaceholder(string name)
        {
            var go = new GameObject(name) { m_Placeholder = true };
            ReplaceTransform(go);
            return go;
        }
        internal static void MakePlaceholderChild(Transform parent, string name) => NewPlaceholder(name).m_Transform.SetParent(parent, false);
    }
}
