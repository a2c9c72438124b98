// Stand-in for the Unity player loop: the entry the player program calls (setup, scenes, frames, input), and the lifecycle messages it sends.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> allObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static Scene activeScene = new Scene("");
        internal static readonly Scene dontDestroyScene = new Scene("DontDestroyOnLoad");

        static readonly Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
        static string sPendingScene;
        static AsyncOperation sPendingOp;
        static readonly List<Object> sDestroyQueue = new List<Object>();
        static readonly List<InvokeEntry> sInvokes = new List<InvokeEntry>();
        static float sFixedAccumulator;
        static readonly UnitySynchronizationContext sMainContext = new UnitySynchronizationContext();

        class InvokeEntry
        {
            public MonoBehaviour target; public string method; public float time;
        }

        // ---- what the player calls ----

        public static bool quitRequested { get; internal set; }

        public static void Setup(string dataPath, string persistentDataPath, RuntimePlatform platform)
        {
            Application.dataPath = dataPath;
            Application.persistentDataPath = persistentDataPath;
            Application.platform = platform;
            System.IO.Directory.CreateDirectory(persistentDataPath);
            System.Threading.SynchronizationContext.SetSynchronizationContext(sMainContext);
        }

        // A scene is not a file: the player gives, per scene name, the code that creates its root objects.
        public static void RegisterScene(string name, Action createRoots) { sScenes[name] = createRoots; }

        public static IEnumerable<string> SceneNames { get { return sScenes.Keys; } }

        public static void LoadFirstScene(string name) { DoLoadScene(name); }

        // One frame, in Unity's order.
        public static void Frame(float deltaTime)
        {
            // the thread that runs the frames is the main thread, whatever context its host (e.g. a test runner) gave it
            if (System.Threading.SynchronizationContext.Current != sMainContext)
                System.Threading.SynchronizationContext.SetSynchronizationContext(sMainContext);
            Time.BeginFrame(deltaTime);
            if (sPendingScene != null)
            {
                string scene = sPendingScene;
                AsyncOperation op = sPendingOp;
                sPendingScene = null;
                sPendingOp = null;
                DoLoadScene(scene);
                op?.SetDone();
            }
            RunStarts();

            sFixedAccumulator += Time.deltaTime;
            int steps = 0;
            // Catch-up is capped at 10 fixed steps a frame, and the leftover time is dropped after
            // a capped frame; Unity bounds catch-up through Time.maximumDeltaTime instead.
            while (sFixedAccumulator >= Time.fixedDeltaTime && steps < 10)
            {
                sFixedAccumulator -= Time.fixedDeltaTime;
                steps++;
                Time.inFixedStep = true;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (mb.mStarted && Ready(mb))
                        Send(mb, "FixedUpdate");
                Physics.Simulate();
                Time.inFixedStep = false;
            }
            if (steps == 10)
                sFixedAccumulator = 0f;

            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.mStarted && Ready(mb))
                    Send(mb, "Update");
            RunInvokes();
            Coroutines.Run(false);
            sMainContext.Exec();
            RunStarts();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.mStarted && Ready(mb))
                    Send(mb, "LateUpdate");
            Camera.RenderAll();
            Coroutines.Run(true);
            // Queued destroys run here, after rendering; Unity carries them out after the Update
            // loop but before rendering.
            RunDestroyQueue();
            Input.EndFrame();
        }

        public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down); }

        public static void SetMouseButton(int button, bool down) { Input.SetKey(KeyCode.Mouse0 + button, down); }

        public static void SetMousePosition(Vector3 position) { Input.mousePosition = position; }

        // "Root/Child/Child": the first live root of that name, then children by name.
        public static GameObject FindByPath(string path)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            foreach (GameObject go in allObjects.ToArray())
            {
                if (go.mDestroyed || go.transform.parent != null || go.mIsAsset || go.name != parts[0])
                    continue;
                if (parts.Length == 1)
                    return go;
                Transform t = go.transform.Find(parts[1]);
                if (t != null)
                    return t.gameObject;
            }
            return null;
        }

        // A prefab asset: outside every scene, no lifecycle messages for it or for what is put under it; Instantiate makes live copies.
        public static GameObject NewAsset(string name)
        {
            var go = new GameObject(name, true);
            go.mIsAsset = true;
            return go;
        }

        // The window gains or loses focus: OnApplicationFocus(focused), then OnApplicationPause(!focused), to every live behaviour that has them.
        public static void SetFocus(bool focused)
        {
            Broadcast("OnApplicationFocus", focused);
            Broadcast("OnApplicationPause", !focused);
        }

        static void Broadcast(string message, object arg)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.mDestroyed || !mb.gameObject.isLive)
                    continue;
                MethodInfo m = FindMessage(mb.GetType(), message, 1);
                if (m != null)
                    Call(mb, m, new object[] { arg });
            }
        }

        // ---- scenes ----

        internal static void RequestScene(string name, AsyncOperation op)
        {
            sPendingScene = name;
            sPendingOp = op;
        }

        static void DoLoadScene(string name)
        {
            foreach (GameObject go in allObjects.ToArray())
            {
                if (!go.mDestroyed && go.transform.parent == null && !go.mIsAsset && go.mScene.name != dontDestroyScene.name)
                    DestroyNow(go);
            }
            activeScene = new Scene(name);
            if (sScenes.TryGetValue(name, out Action create))
                create();
            else
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
            // Unlike Unity, each scene load writes a log line listing the root objects.
            LogRoots(name);
        }

        // One line a scene load: the live root objects (those kept across loads included) and their behaviours.
        static void LogRoots(string scene)
        {
            var roots = new List<string>();
            foreach (GameObject go in allObjects)
            {
                if (go.mDestroyed || go.mIsAsset || go.transform.parent != null)
                    continue;
                var names = new List<string>();
                foreach (Component c in go.mComponents)
                    if (c is MonoBehaviour && !c.mDestroyed)
                        names.Add(c.GetType().Name);
                roots.Add(go.name + " (" + string.Join(", ", names) + ")");
            }
            Debug.Log("[engine] scene " + scene + " loaded: " + string.Join("; ", roots));
        }

        // ---- lifecycle ----

        internal static void OnComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (c.gameObject.isLive)
                    Activate(mb);
            }
        }

        // A whole tree made by Instantiate: register its behaviours, then Awake/OnEnable where live.
        internal static void OnTreeCreated(GameObject root)
        {
            var list = new List<MonoBehaviour>();
            CollectBehaviours(root.transform, false, list);
            behaviours.AddRange(list);
            foreach (MonoBehaviour mb in list)
                if (!mb.mDestroyed && mb.gameObject.isLive)
                    Activate(mb);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!mb.mAwoken)
            {
                mb.mAwoken = true;
                Send(mb, "Awake");
            }
            if (mb.mEnabled && !mb.mDestroyed && mb.gameObject.isLive)
                EnableBehaviour(mb);
        }

        internal static void EnableBehaviour(MonoBehaviour mb)
        {
            if (mb.mOnEnableCalled)
                return;
            mb.mOnEnableCalled = true;
            Send(mb, "OnEnable");
        }

        internal static void DisableBehaviour(MonoBehaviour mb)
        {
            if (!mb.mOnEnableCalled)
                return;
            mb.mOnEnableCalled = false;
            Send(mb, "OnDisable");
        }

        // The object went live (activated, or moved under a live parent) or stopped being live.
        internal static void OnLiveChanged(GameObject go, bool live)
        {
            var list = new List<MonoBehaviour>();
            CollectBehaviours(go.transform, true, list);
            foreach (MonoBehaviour mb in list)
            {
                if (mb.mDestroyed)
                    continue;
                if (live)
                {
                    if (mb.gameObject.isLive)
                        Activate(mb);
                }
                else
                {
                    DisableBehaviour(mb);
                    Coroutines.StopAll(mb);
                }
            }
        }

        // Behaviours of the object and its descendants (with activeOnly, only through descendants whose own activeSelf is set).
        static void CollectBehaviours(Transform t, bool activeOnly, List<MonoBehaviour> list)
        {
            foreach (Component c in t.gameObject.mComponents)
                if (c is MonoBehaviour mb)
                    list.Add(mb);
            foreach (Transform child in t.mChildren)
                if (!activeOnly || child.gameObject.mActiveSelf)
                    CollectBehaviours(child, activeOnly, list);
        }

        static bool Ready(MonoBehaviour mb)
        {
            return !mb.mDestroyed && mb.mEnabled && mb.gameObject.isLive;
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.mStarted && mb.mAwoken && Ready(mb))
                {
                    mb.mStarted = true;
                    Send(mb, "Start");
                }
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
        {
            sInvokes.Add(new InvokeEntry { target = mb, method = method, time = Time.time + delay });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            sInvokes.RemoveAll(e => e.target == (object)mb && e.method == method);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in sInvokes.ToArray())
            {
                if (e.target == null)
                {
                    sInvokes.Remove(e);
                    continue;
                }
                if (Time.time < e.time || !sInvokes.Contains(e))
                    continue;
                sInvokes.Remove(e);
                MethodInfo m = FindMessage(e.target.GetType(), e.method, 0);
                if (m == null)
                    Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
                else
                    Call(e.target, m, null);
            }
        }

        // ---- Destroy ----

        internal static void QueueDestroy(Object obj) { sDestroyQueue.Add(obj); }

        static void RunDestroyQueue()
        {
            Object[] due = sDestroyQueue.ToArray();
            sDestroyQueue.Clear();
            foreach (Object o in due)
                DestroyNow(o);
            allObjects.RemoveAll(g => g.mDestroyed);
            behaviours.RemoveAll(b => b.mDestroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.mDestroyed)
                return;
            if (obj is GameObject go)
            {
                var list = new List<MonoBehaviour>();
                CollectBehaviours(go.transform, true, list);
                if (go.isLive)
                    foreach (MonoBehaviour mb in list)
                        DisableBehaviour(mb);
                DestroyTree(go);
                go.transform.SetParentRaw(null);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    DisableBehaviour(mb);
                    if (mb.mAwoken)
                        Send(mb, "OnDestroy");
                    Coroutines.StopAll(mb);
                }
                c.mDestroyed = true;
                c.gameObject?.mComponents.Remove(c);
            }
            else
            {
                obj.mDestroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.mChildren.ToArray())
                DestroyTree(child.gameObject);
            foreach (Component c in go.mComponents.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.mDestroyed)
                {
                    if (mb.mAwoken)
                        Send(mb, "OnDestroy");
                    Coroutines.StopAll(mb);
                }
                c.mDestroyed = true;
            }
            go.mDestroyed = true;
        }

        // ---- finding ----

        internal static IEnumerable<Object> FindLive(Type type)
        {
            foreach (GameObject go in allObjects.ToArray())
            {
                if (!go.isLive)
                    continue;
                if (type.IsInstanceOfType(go))
                    yield return go;
                foreach (Component c in go.mComponents.ToArray())
                    if (!c.mDestroyed && type.IsInstanceOfType(c))
                        yield return c;
            }
        }

        // ---- messages by reflection ----

        static readonly Dictionary<(Type, string, int), MethodInfo> sMethods = new Dictionary<(Type, string, int), MethodInfo>();

        // The message method of that name on the type or its bases (any access); argCount -1 = any.
        internal static MethodInfo FindMessage(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (sMethods.TryGetValue(key, out MethodInfo found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name)
                        continue;
                    int n = m.GetParameters().Length;
                    if (argCount < 0 ? n <= 1 : n == argCount)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                    break;
            }
            sMethods[key] = found;
            return found;
        }

        static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMessage(mb.GetType(), message, 0);
            if (m != null)
                Call(mb, m, null);
        }

        internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                object r = m.Invoke(mb, args);
                // Any message method that returns an enumerator is started as a coroutine here,
                // Awake and Update included; Unity accepts coroutines only for some messages, such
                // as Start.
                if (r is System.Collections.IEnumerator routine && mb.gameObject.isLive)
                    Coroutines.Start(mb, routine); // Start() etc. written as coroutines
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }
    }
}
