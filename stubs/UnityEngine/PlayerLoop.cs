// Stand-in for the Unity engine: the player's frame loop (stand-in only; the host example and tests
// call it). Frame() runs one frame in Unity's order: pending scene load, Time, Start, FixedUpdate,
// Update, coroutines, Invoke, LateUpdate, end-of-frame coroutines, then the deferred Destroy calls.
// It also keeps the scene's objects and runs the lifecycle messages (Awake/OnEnable on creation and
// activation, OnDisable, OnDestroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        // When set, Time follows the wall clock; otherwise each frame lasts 1/30 s.
        public static bool realTime;

        internal static int s_BuildingAsset;
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> s_TimedDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Type> s_TypeByName = new Dictionary<string, Type>();
        internal static string s_PendingScene;
        internal static AsyncOperation s_PendingSceneOp;

        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float rate;
            public int frame;
        }

        // ---- the loop ----

        public static void Frame()
        {
            if (s_PendingScene != null) LoadPendingScene();
            Time.Advance(realTime);

            RunStarts();

            // No catch-up limit applies, so a long frame runs as many FixedUpdate steps as fit,
            // for example 10 steps after a 0.2 s frame with a 0.02 s step. Unity caps the steps
            // through Time.maximumDeltaTime.
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                CallOnActive("FixedUpdate");
            }

            CallOnActive("Update");

            foreach (Coroutine c in s_Coroutines.ToArray())
                if (c.m_Wait != Coroutine.Wait.EndOfFrame && Alive(c) && c.Ready()) c.Step();

            RunInvokes();

            CallOnActive("LateUpdate");

            foreach (Coroutine c in s_Coroutines.ToArray())
                if (c.m_Wait == Coroutine.Wait.EndOfFrame && !c.m_Done && Alive(c)) c.Step();
            s_Coroutines.RemoveAll(c => c.m_Done || !Alive(c));

            ProcessDestroys();
            Input.EndFrame();
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames && !Application.s_Quit; i++) Frame();
        }

        public static bool RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done()) return true;
                if (Application.s_Quit) return false;
                Frame();
            }
            return done();
        }

        // Destroys every object and clears the stand-in's statics and Time (for tests).
        public static void Reset()
        {
            // Objects an OnDestroy makes during the teardown (a singleton asked for again) go too.
            while (s_Objects.Exists(go => !go.m_Destroyed && go.m_Transform.m_Parent == null))
                foreach (GameObject go in s_Objects.ToArray())
                    if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_DestroyQueue.Clear();
            s_TimedDestroys.Clear();
            s_PendingScene = null;
            s_PendingSceneOp = null;
            Application.ResetState();
            Resources.ResetState();
            Input.ResetState();
            Time.ResetState();
        }

        static bool Alive(Coroutine c) => !c.m_Owner.m_Destroyed;

        static bool Eligible(MonoBehaviour mb) => !mb.m_Destroyed && mb.m_Started && mb.m_Enabled && mb.m_GameObject.activeInHierarchy;

        static void CallOnActive(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!Eligible(mb)) continue;
                MethodInfo m = Messages.FindNoArg(mb.GetType(), message);
                if (m != null) Messages.Call(m, mb, null);
            }
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                var pending = new List<MonoBehaviour>();
                foreach (MonoBehaviour mb in s_Behaviours)
                    if (!mb.m_Started && mb.m_Awoken && !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.activeInHierarchy)
                        pending.Add(mb);
                if (pending.Count == 0) return;
                foreach (MonoBehaviour mb in pending)
                {
                    if (mb.m_Started || mb.m_Destroyed || !mb.isActiveAndEnabled) continue;
                    mb.m_Started = true;
                    CallMessage(mb, "Start");
                }
            }
        }

        // Calls a parameterless message; an IEnumerator one (e.g. IEnumerator Start) runs as a coroutine.
        internal static void CallMessage(MonoBehaviour mb, string message)
        {
            MethodInfo m = Messages.FindNoArg(mb.GetType(), message);
            if (m == null) return;
            object result = Messages.Call(m, mb, null);
            if (result is IEnumerator routine && mb.m_GameObject.activeInHierarchy) StartCoroutine(mb, routine, message);
        }

        // ---- objects and lifecycle ----

        internal static void Register(GameObject go) => s_Objects.Add(go);

        internal static List<GameObject> SceneObjects() => s_Objects;

        internal static void ComponentAdded(Component c)
        {
            if (c.m_GameObject.m_IsAsset || !(c is MonoBehaviour mb)) return;
            s_Behaviours.Add(mb);
            if (c.m_GameObject.activeInHierarchy) Wake(mb);
        }

        // Registers a behaviour without waking it (clones are woken once the whole copy exists).
        internal static void RegisterBehaviour(MonoBehaviour mb)
        {
            if (!mb.m_GameObject.m_IsAsset) s_Behaviours.Add(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                CallMessage(mb, "Awake");
            }
            if (!mb.m_Destroyed && mb.m_Enabled && !mb.m_EnableCalled && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_EnableCalled = true;
                CallMessage(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (!mb.m_EnableCalled) return;
            mb.m_EnableCalled = false;
            CallMessage(mb, "OnDisable");
        }

        // Awake/OnEnable for every behaviour of the now-active objects of the subtree.
        internal static void ActivateTree(GameObject go)
        {
            if (go.m_IsAsset || go.m_Destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed) Wake(mb);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) ActivateTree(child.gameObject);
        }

        static void DeactivateTree(GameObject go)
        {
            if (go.m_IsAsset || go.m_Destroyed || !go.m_ActiveSelf) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                Sleep(mb);
                StopCoroutines(mb, x => true);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                DeactivateTree(child.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.m_IsAsset) return;
            if (nowActive) ActivateTree(go);
            else
            {
                // The object switched off (already inactive itself) and its active children.
                foreach (Component c in go.m_Components.ToArray())
                    if (c is MonoBehaviour mb) { Sleep(mb); StopCoroutines(mb, x => true); }
                foreach (Transform child in go.m_Transform.m_Children.ToArray())
                    DeactivateTree(child.gameObject);
            }
        }

        internal static void ParentChanged(GameObject go)
        {
            // A scene object put under an asset (or the reverse) keeps its own kind; nothing to do.
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.m_GameObject == null || mb.m_GameObject.m_IsAsset || mb.m_Destroyed) return;
            if (!mb.m_GameObject.activeInHierarchy) return;
            if (mb.m_Enabled) Wake(mb);
            else Sleep(mb);
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t > 0f) { s_TimedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); return; }
            if (obj is GameObject go) go.m_DestroyPending = true;
            if (!s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj);
        }

        static void ProcessDestroys()
        {
            for (int i = s_TimedDestroys.Count - 1; i >= 0; i--)
            {
                if (s_TimedDestroys[i].Value > Time.time) continue;
                Object o = s_TimedDestroys[i].Key;
                s_TimedDestroys.RemoveAt(i);
                if (!s_DestroyQueue.Contains(o)) s_DestroyQueue.Add(o);
            }
            for (int guard = 0; s_DestroyQueue.Count > 0 && guard < 100; guard++)
            {
                Object[] batch = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    var tree = new List<GameObject>();
                    Collect(go, tree);
                    if (go.activeInHierarchy && !go.m_IsAsset)
                        foreach (GameObject g in tree)
                            foreach (Component c in g.m_Components.ToArray())
                                if (c is MonoBehaviour mb) Sleep(mb);
                    foreach (GameObject g in tree)
                        foreach (Component c in g.m_Components.ToArray())
                            if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) CallMessage(mb, "OnDestroy");
                    foreach (GameObject g in tree)
                    {
                        foreach (Component c in g.m_Components)
                        {
                            c.m_Destroyed = true;
                            if (c is MonoBehaviour mb) Forget(mb);
                        }
                        g.m_Destroyed = true;
                        s_Objects.Remove(g);
                    }
                    go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component comp:
                    if (comp is MonoBehaviour b)
                    {
                        if (comp.m_GameObject.activeInHierarchy) Sleep(b);
                        if (b.m_Awoken) CallMessage(b, "OnDestroy");
                        Forget(b);
                    }
                    comp.m_Destroyed = true;
                    comp.m_GameObject?.m_Components.Remove(comp);
                    break;
                default:
                    obj.m_Destroyed = true;
                    break;
            }
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) Collect(child.gameObject, into);
        }

        static void Forget(MonoBehaviour mb)
        {
            s_Behaviours.Remove(mb);
            StopCoroutines(mb, c => true);
            s_Invokes.RemoveAll(e => e.owner == (object)mb);
        }

        // Unloads the current scene (all but DontDestroyOnLoad objects) and brings up the new one.
        static void LoadPendingScene()
        {
            string name = s_PendingScene;
            AsyncOperation op = s_PendingSceneOp;
            s_PendingScene = null;
            s_PendingSceneOp = null;
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroyOnLoad) DestroyNow(go);
            Application.s_LoadedLevelName = name;
            Views.BuildScene(name);
            if (op != null) op.m_IsDone = true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in s_Coroutines)
                if (c.m_Owner == (object)owner && !c.m_Done && which(c)) c.m_Done = true;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            if (Messages.FindNoArg(owner.GetType(), method) == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            s_Invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time, rate = rate, frame = Time.frameCount });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            s_Invokes.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));

        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            s_Invokes.Exists(e => e.owner == (object)owner && (method == null || e.method == method));

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(e) || e.due > Time.time || e.frame >= Time.frameCount) continue;
                if (e.owner.m_Destroyed) { s_Invokes.Remove(e); continue; }
                if (e.rate > 0f) e.due += e.rate;
                else s_Invokes.Remove(e);
                MethodInfo m = Messages.FindNoArg(e.owner.GetType(), e.method);
                if (m != null) Messages.Call(m, e.owner, null);
            }
        }

        // ---- quitting ----

        internal static void SendQuit()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) CallMessage(mb, "OnApplicationQuit");
        }

        // ---- types by name (AddComponent(string), view manifests) ----

        internal static Type FindType(string name)
        {
            lock (s_TypeByName)
            {
                if (s_TypeByName.TryGetValue(name, out Type found)) return found;
                Type best = null;
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (Type t in types)
                    {
                        if (t == null || !typeof(Object).IsAssignableFrom(t)) continue;
                        if (t.FullName == name) { best = t; break; }
                        if (t.Name == name && (best == null || (best.Namespace != null && t.Namespace == null))) best = t;
                    }
                    if (best != null && best.FullName == name) break;
                }
                if (best != null) s_TypeByName[name] = best;
                return best;
            }
        }
    }
}
