// Part of the engine stand-in: the host's part of Unity. It holds the world (objects, scenes, queued
// destruction, coroutines, Invoke), calls the messages in Unity's order and advances Time by frames.
// Engine.Reset gives a new world for the next test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float DefaultDeltaTime = 1f / 60f;

        internal static World world = new World();

        /// <summary>Raised by Reset, so stand-ins with static state clear it.</summary>
        public static event Action OnReset;

        /// <summary>Raised at the end of every frame with the scaled and the unscaled delta time.</summary>
        public static event Action<float, float> OnFrame;

        /// <summary>
        /// Drops every object without messages, as quitting would, and starts a new world: time at 0,
        /// no scenes registered, Random seeded again. The static fields of the given assemblies go back
        /// to their first values, as a domain reload does between two plays.
        /// </summary>
        public static void Reset(params Assembly[] reloadStatics)
        {
            world.DropAll();
            world = new World();
            Time.Reset();
            Random.Reset();
            SceneManager.ClearEvents();
            OnReset?.Invoke();
            foreach (Assembly assembly in reloadStatics)
            {
                StaticReset.Run(assembly);
            }
        }

        /// <summary>Registers the code that creates what the named scene holds.</summary>
        public static void RegisterScene(string name, Action build) => world.registered[name] = build;

        /// <summary>The scenes of the build settings, by build index.</summary>
        public static void SetBuildScenes(params string[] names) => world.buildScenes = new List<string>(names);

        /// <summary>Loads the first scene at once, as the player does when it starts.</summary>
        public static void LoadFirstScene(string name) => world.LoadNow(name, LoadSceneMode.Single);

        /// <summary>
        /// Builds a prefab: what the function creates under the returned root is a template that gets
        /// no messages and no lookups find, until Instantiate copies it.
        /// </summary>
        public static GameObject BuildPrefab(Func<GameObject> build)
        {
            world.Suspend();
            GameObject root;
            try
            {
                root = build();
                root.transform.SetParent(null);
                root.isPrefabAsset = true;
                world.version++;
            }
            finally
            {
                world.Resume();
            }
            return root;
        }

        public static void Frame(float deltaTime = DefaultDeltaTime)
        {
            world.Frame(deltaTime);
            OnFrame?.Invoke(Time.deltaTime, deltaTime);
        }

        public static void Frames(int count, float deltaTime = DefaultDeltaTime)
        {
            for (int i = 0; i < count; i++)
            {
                Frame(deltaTime);
            }
        }

        /// <summary>Runs frames until the given seconds of real (unscaled) time have passed.</summary>
        public static void Run(float seconds, float deltaTime = DefaultDeltaTime)
        {
            float end = Time.unscaledTime + seconds - deltaTime * 0.001f;
            while (Time.unscaledTime < end)
            {
                Frame(deltaTime);
            }
        }

        /// <summary>Runs frames until the condition holds; false when maxSeconds passed first.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds = 60f, float deltaTime = DefaultDeltaTime)
        {
            float end = Time.unscaledTime + maxSeconds;
            while (!condition())
            {
                if (Time.unscaledTime >= end)
                {
                    return false;
                }
                Frame(deltaTime);
            }
            return true;
        }

        public static void ApplicationPause(bool paused) => world.Broadcast("OnApplicationPause", paused);
        public static void ApplicationFocus(bool focus) => world.Broadcast("OnApplicationFocus", focus);

        /// <summary>Quits as the player does: OnApplicationQuit to every object, then every object goes, the last made first (OnDisable, OnDestroy).</summary>
        public static void ApplicationQuit()
        {
            world.Broadcast("OnApplicationQuit", null);
            world.DestroyAll();
        }
    }

    internal sealed class World
    {
        sealed class InvokeEntry
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float time;
            internal float repeatRate;
        }

        sealed class SceneOperation
        {
            internal string name;
            internal LoadSceneMode mode;
            internal Scene unload;
            internal bool isUnload;
            internal bool isAsync;
            internal AsyncOperation operation;
        }

        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, int), MethodInfo> MethodCache = new Dictionary<(Type, string, int), MethodInfo>();

        internal readonly List<GameObject> gameObjects = new List<GameObject>();
        readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal readonly CoroutineRunner coroutines = new CoroutineRunner();
        readonly List<(Object target, float time)> destroyQueue = new List<(Object, float)>();
        readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        readonly List<Component> pendingAwake = new List<Component>();
        readonly List<SceneOperation> sceneOperations = new List<SceneOperation>();
        readonly Dictionary<int, SceneData> scenes = new Dictionary<int, SceneData>();
        readonly List<SceneData> loaded = new List<SceneData>();
        internal readonly Dictionary<string, Action> registered = new Dictionary<string, Action>();
        internal List<string> buildScenes = new List<string>();
        internal int activeScene;
        int loadingScene;
        int dontDestroyScene;
        int nextSceneHandle = 1;
        int suspended;
        float fixedAccumulator;

        /// <summary>Counts the changes to what lookups can find, so their answers are kept until the next one.</summary>
        internal int version;
        readonly Dictionary<(Type, bool), (int version, Object[] found)> lookups = new Dictionary<(Type, bool), (int, Object[])>();

        // ---- objects and components ----

        internal void Register(GameObject go)
        {
            version++;
            gameObjects.Add(go);
            go.sceneHandle = loadingScene != 0 ? loadingScene : ActiveSceneHandle();
        }

        int ActiveSceneHandle()
        {
            if (activeScene == 0)
            {
                activeScene = NewScene("Untitled", LoadSceneMode.Single).handle;
            }
            return activeScene;
        }

        internal void Suspend() => suspended++;

        internal void Resume()
        {
            if (--suspended > 0)
            {
                return;
            }
            Component[] pending = pendingAwake.ToArray();
            pendingAwake.Clear();
            foreach (Component component in pending)
            {
                if (!component.destroyed && !component.m_GameObject.IsAsset && component.m_GameObject.activeInHierarchy)
                {
                    AwakeAndEnable(component);
                }
            }
        }

        internal void ComponentAdded(Component component)
        {
            Track(component);
            if (suspended > 0)
            {
                pendingAwake.Add(component);
            }
            else if (!component.m_GameObject.IsAsset && component.m_GameObject.activeInHierarchy)
            {
                AwakeAndEnable(component);
            }
        }

        void Track(Component component)
        {
            version++;
            if (component is Behaviour behaviour)
            {
                behaviours.Add(behaviour);
            }
        }

        void AwakeAndEnable(Component component)
        {
            if (!component.awoken)
            {
                component.awoken = true;
                Invoke(component, "Awake");
            }
            if (component is Behaviour behaviour && behaviour.m_Enabled && !component.destroyed && component.m_GameObject.activeInHierarchy)
            {
                Invoke(component, "OnEnable");
            }
        }

        /// <summary>The object and those of its children that follow its active state, parents first.</summary>
        static IEnumerable<GameObject> Following(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.m_Transform.children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf)
                {
                    foreach (GameObject g in Following(child.m_GameObject))
                    {
                        yield return g;
                    }
                }
            }
        }

        internal void ActivationChanged(GameObject go, bool nowActive)
        {
            version++;
            if (suspended > 0 || go.IsAsset)
            {
                return;
            }
            foreach (GameObject g in Following(go))
            {
                foreach (Component component in g.components.ToArray())
                {
                    if (component.destroyed)
                    {
                        continue;
                    }
                    if (nowActive)
                    {
                        if (g.activeInHierarchy)
                        {
                            AwakeAndEnable(component);
                        }
                    }
                    else
                    {
                        Disable(component);
                    }
                }
            }
        }

        void Disable(Component component)
        {
            if (component is Behaviour behaviour && behaviour.awoken && behaviour.m_Enabled)
            {
                Invoke(component, "OnDisable");
            }
            if (component is MonoBehaviour mono)
            {
                coroutines.StopAll(mono);
            }
        }

        internal void EnabledChanged(Behaviour behaviour)
        {
            if (suspended > 0 || !behaviour.awoken || behaviour.destroyed || behaviour.m_GameObject.IsAsset || !behaviour.m_GameObject.activeInHierarchy)
            {
                return;
            }
            Invoke(behaviour, behaviour.m_Enabled ? "OnEnable" : "OnDisable");
        }

        internal void KeepOnLoad(GameObject root)
        {
            if (dontDestroyScene == 0)
            {
                SceneData data = new SceneData { handle = nextSceneHandle++, name = "DontDestroyOnLoad", buildIndex = -1, isLoaded = true };
                scenes[data.handle] = data;
                dontDestroyScene = data.handle;
            }
            root.sceneHandle = dontDestroyScene;
        }

        // ---- destruction ----

        internal void ScheduleDestroy(Object target, float delay) => destroyQueue.Add((target, Time.time + delay));

        void ProcessDestroys()
        {
            for (int i = 0; i < destroyQueue.Count; i++)
            {
                if (Time.time >= destroyQueue[i].time)
                {
                    Object target = destroyQueue[i].target;
                    destroyQueue.RemoveAt(i--);
                    if (!target.destroyed)
                    {
                        DestroyNow(target);
                    }
                }
            }
        }

        internal void DestroyNow(Object target)
        {
            version++;
            switch (target)
            {
                case GameObject go:
                    DestroyGameObject(go);
                    break;
                case Transform _:
                    Debug.LogError("Can't destroy Transform component of '" + target.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                    break;
                case Component component:
                    DestroyComponent(component);
                    break;
                default:
                    target.destroyed = true;
                    break;
            }
        }

        void DestroyGameObject(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            bool live = !go.IsAsset;
            if (live && go.activeInHierarchy)
            {
                foreach (GameObject g in Following(go))
                {
                    foreach (Component component in g.components.ToArray())
                    {
                        if (!component.destroyed)
                        {
                            Disable(component);
                        }
                    }
                }
            }
            List<Transform> all = new List<Transform>(go.m_Transform.SelfAndDescendants());
            if (live)
            {
                foreach (Transform t in all)
                {
                    foreach (Component component in t.m_GameObject.components.ToArray())
                    {
                        if (component.awoken && !component.destroyed)
                        {
                            Invoke(component, "OnDestroy");
                        }
                        if (component is MonoBehaviour mono)
                        {
                            coroutines.StopAll(mono);
                            CancelInvoke(mono, null);
                        }
                    }
                }
            }
            foreach (Transform t in all)
            {
                t.m_GameObject.destroyed = true;
                foreach (Component component in t.m_GameObject.components)
                {
                    component.destroyed = true;
                }
                gameObjects.Remove(t.m_GameObject);
            }
            go.m_Transform.m_Parent?.children.Remove(go.m_Transform);
            version++;
        }

        void DestroyComponent(Component component)
        {
            GameObject go = component.m_GameObject;
            if (!go.IsAsset && go.activeInHierarchy)
            {
                Disable(component);
            }
            if (component.awoken && !go.IsAsset)
            {
                Invoke(component, "OnDestroy");
            }
            if (component is MonoBehaviour mono)
            {
                coroutines.StopAll(mono);
                CancelInvoke(mono, null);
            }
            component.destroyed = true;
            go.components.Remove(component);
            version++;
        }

        internal void DestroyAll()
        {
            GameObject[] all = gameObjects.ToArray();
            for (int i = all.Length - 1; i >= 0; i--)
            {
                GameObject go = all[i];
                if (!go.IsAsset && go.m_Transform.m_Parent == null)
                {
                    DestroyNow(go);
                }
            }
        }

        internal void DropAll()
        {
            foreach (GameObject go in gameObjects)
            {
                go.destroyed = true;
                foreach (Component component in go.components)
                {
                    component.destroyed = true;
                }
            }
            coroutines.Clear();
        }

        // ---- cloning ----

        internal Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceGo = original as GameObject ?? (original as Component)?.m_GameObject;
            if (sourceGo == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Suspend();
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<(Component source, Component copy)> pairs = new List<(Component, Component)>();
            GameObject root;
            try
            {
                root = CopyTree(sourceGo, map, pairs);
                root.name = sourceGo.name + "(Clone)";
                Transform t = root.m_Transform;
                if (parent != null)
                {
                    t.SetParent(parent, false);
                }
                if (position.HasValue)
                {
                    t.position = position.Value;
                    t.rotation = rotation.Value;
                }
                else if (parent == null || worldPositionStays)
                {
                    t.position = sourceGo.m_Transform.position;
                    t.rotation = sourceGo.m_Transform.rotation;
                }
                foreach ((Component source, Component copy) in pairs)
                {
                    Serializer.CopyFields(source, copy, map);
                    if (source is Behaviour sourceBehaviour)
                    {
                        ((Behaviour)copy).m_Enabled = sourceBehaviour.m_Enabled;
                    }
                }
                foreach (Transform each in root.m_Transform.SelfAndDescendants())
                {
                    pendingAwake.AddRange(each.m_GameObject.components);
                }
            }
            finally
            {
                Resume();
            }
            return original is Component component ? map[component] : root;
        }

        GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject go = new GameObject(source.name, source.m_Transform is RectTransform ? new[] { typeof(RectTransform) } : null);
            go.m_ActiveSelf = source.m_ActiveSelf;
            go.tag = source.tag;
            go.layer = source.layer;
            go.isStatic = source.isStatic;
            go.m_Transform.localPosition = source.m_Transform.localPosition;
            go.m_Transform.localRotation = source.m_Transform.localRotation;
            go.m_Transform.localScale = source.m_Transform.localScale;
            map[source] = go;
            map[source.m_Transform] = go.m_Transform;
            if (source.m_Transform is RectTransform)
            {
                pairs.Add((source.m_Transform, go.m_Transform));
            }
            foreach (Component component in source.components)
            {
                if (component is Transform || component.destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.m_GameObject = go;
                go.components.Add(copy);
                Track(copy);
                map[component] = copy;
                pairs.Add((component, copy));
            }
            foreach (Transform child in source.m_Transform.children)
            {
                GameObject childCopy = CopyTree(child.m_GameObject, map, pairs);
                childCopy.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.children.Add(childCopy.m_Transform);
            }
            return go;
        }

        // ---- lookups ----

        bool IsLive(GameObject go) => !go.destroyed && !go.IsAsset && go.activeInHierarchy;

        internal Object[] FindLive(Type type, bool firstOnly)
        {
            if (lookups.TryGetValue((type, firstOnly), out (int version, Object[] found) kept) && kept.version == version)
            {
                return (Object[])kept.found.Clone();
            }
            Object[] result = Search(type, firstOnly);
            lookups[(type, firstOnly)] = (version, result);
            return (Object[])result.Clone();
        }

        Object[] Search(Type type, bool firstOnly)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in gameObjects.ToArray())
            {
                if (!IsLive(go))
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component component in go.components)
                {
                    if (!component.destroyed && type.IsInstanceOfType(component))
                    {
                        found.Add(component);
                    }
                }
                if (firstOnly && found.Count > 0)
                {
                    break;
                }
            }
            return found.ToArray();
        }

        internal GameObject FindGameObject(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject go in gameObjects)
                {
                    if (IsLive(go) && go.m_Transform.m_Parent == null && go.name == rootName)
                    {
                        Transform found = slash < 0 ? go.m_Transform : go.m_Transform.Find(path.Substring(slash + 1));
                        if (found != null && found.m_GameObject.activeInHierarchy)
                        {
                            return found.m_GameObject;
                        }
                    }
                }
                return null;
            }
            foreach (GameObject go in gameObjects)
            {
                if (IsLive(go) && go.name == name)
                {
                    return go;
                }
            }
            return null;
        }

        // ---- messages ----

        static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            lock (MethodCache)
            {
                if (MethodCache.TryGetValue((type, name, parameters), out MethodInfo cached))
                {
                    return cached;
                }
                MethodInfo found = null;
                for (Type t = type; t != null && found == null && t != typeof(Object); t = t.BaseType)
                {
                    foreach (MethodInfo method in t.GetMethods(AnyInstance))
                    {
                        if (method.Name == name && method.GetParameters().Length == parameters && !method.IsGenericMethodDefinition)
                        {
                            found = method;
                            break;
                        }
                    }
                }
                MethodCache[(type, name, parameters)] = found;
                return found;
            }
        }

        static readonly Dictionary<MethodInfo, Action<object>> Compiled = new Dictionary<MethodInfo, Action<object>>();

        static object Call(MethodInfo method, object target, object[] args)
        {
            if (args == null && method.ReturnType == typeof(void))
            {
                if (!Compiled.TryGetValue(method, out Action<object> action))
                {
                    var instance = System.Linq.Expressions.Expression.Parameter(typeof(object));
                    action = System.Linq.Expressions.Expression.Lambda<Action<object>>(
                        System.Linq.Expressions.Expression.Call(System.Linq.Expressions.Expression.Convert(instance, method.DeclaringType), method), instance).Compile();
                    Compiled[method] = action;
                }
                try
                {
                    action(target);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                return null;
            }
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        /// <summary>Calls a message without arguments when the object's class has it.</summary>
        internal void Invoke(object target, string message)
        {
            MethodInfo method = FindMethod(target.GetType(), message, 0);
            if (method == null)
            {
                return;
            }
            object result = Call(method, target, null);
            if (result is IEnumerator routine && target is MonoBehaviour mono && !mono.destroyed)
            {
                coroutines.Start(mono, routine, message);
            }
        }

        internal bool SendMessageTo(GameObject go, string message, object value)
        {
            if (!go.activeInHierarchy)
            {
                return false;
            }
            bool received = false;
            foreach (Component component in go.components.ToArray())
            {
                if (!(component is MonoBehaviour) || component.destroyed)
                {
                    continue;
                }
                MethodInfo withArg = FindMethod(component.GetType(), message, 1);
                MethodInfo without = FindMethod(component.GetType(), message, 0);
                if (withArg != null && (value != null || without == null))
                {
                    Call(withArg, component, new[] { value });
                    received = true;
                }
                else if (without != null)
                {
                    Call(without, component, null);
                    received = true;
                }
            }
            return received;
        }

        internal void Broadcast(string message, object value)
        {
            foreach (Behaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.destroyed && behaviour.awoken && behaviour.m_GameObject.activeInHierarchy && !behaviour.m_GameObject.IsAsset)
                {
                    MethodInfo method = FindMethod(behaviour.GetType(), message, value == null ? 0 : 1);
                    if (method != null)
                    {
                        Call(method, behaviour, value == null ? null : new[] { value });
                    }
                }
            }
        }

        internal IEnumerator CallForEnumerator(MonoBehaviour owner, string methodName, object value)
        {
            MethodInfo method = FindMethod(owner.GetType(), methodName, value == null ? 0 : 1) ?? FindMethod(owner.GetType(), methodName, 1);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return (IEnumerator)Call(method, owner, method.GetParameters().Length == 0 ? null : new[] { value });
        }

        // ---- Invoke ----

        internal void AddInvoke(MonoBehaviour owner, string method, float time, float repeatRate) =>
            invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeatRate = repeatRate });

        internal void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(e => ReferenceEquals(e.owner, owner) && (method == null || e.method == method));

        internal bool IsInvoking(MonoBehaviour owner, string method) =>
            invokes.Exists(e => ReferenceEquals(e.owner, owner) && (method == null || e.method == method));

        void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (entry.owner.destroyed)
                {
                    invokes.Remove(entry);
                }
                else if (Time.time >= entry.time && invokes.Contains(entry))
                {
                    if (entry.repeatRate > 0f)
                    {
                        entry.time += entry.repeatRate;
                    }
                    else
                    {
                        invokes.Remove(entry);
                    }
                    MethodInfo method = FindMethod(entry.owner.GetType(), entry.method, 0);
                    if (method == null)
                    {
                        Debug.LogError("Trying to Invoke method: " + entry.owner.GetType().Name + "." + entry.method + " couldn't be called.");
                    }
                    else
                    {
                        Call(method, entry.owner, null);
                    }
                }
            }
        }

        // ---- scenes ----

        SceneData NewScene(string name, LoadSceneMode mode)
        {
            SceneData data = new SceneData { handle = nextSceneHandle++, name = name, buildIndex = buildScenes.IndexOf(name), isLoaded = true };
            scenes[data.handle] = data;
            loaded.Add(data);
            return data;
        }

        internal SceneData SceneData(int handle) => scenes.TryGetValue(handle, out SceneData data) ? data : null;

        internal List<SceneData> LoadedScenes() => loaded;

        internal Scene SceneOf(GameObject go) => new Scene(go.IsAsset ? 0 : go.m_Transform.root.m_GameObject.sceneHandle);

        internal GameObject[] RootsOf(int handle)
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in gameObjects)
            {
                if (!go.destroyed && !go.isPrefabAsset && go.m_Transform.m_Parent == null && go.sceneHandle == handle)
                {
                    roots.Add(go);
                }
            }
            return roots.ToArray();
        }

        internal string BuildSceneName(int buildIndex)
        {
            if (buildIndex < 0 || buildIndex >= buildScenes.Count)
            {
                Debug.LogError("Cannot load scene: Invalid scene build index " + buildIndex);
                return null;
            }
            return buildScenes[buildIndex];
        }

        internal AsyncOperation QueueLoad(string name, LoadSceneMode mode, bool isAsync)
        {
            SceneOperation op = new SceneOperation { name = name, mode = mode, isAsync = isAsync, operation = new AsyncOperation() };
            sceneOperations.Add(op);
            return op.operation;
        }

        internal AsyncOperation QueueUnload(Scene scene)
        {
            if (!scene.isLoaded)
            {
                Debug.LogError("Scene to unload is invalid");
                return null;
            }
            SceneOperation op = new SceneOperation { isUnload = true, isAsync = true, unload = scene, operation = new AsyncOperation() };
            sceneOperations.Add(op);
            return op.operation;
        }

        void ProcessSceneOperations()
        {
            SceneOperation[] ops = sceneOperations.ToArray();
            sceneOperations.Clear();
            foreach (SceneOperation op in ops)
            {
                // An asynchronous load or unload always spends exactly one frame at a fixed
                // progress of 0.5 and finishes on the next frame, unless activation is held. Unity
                // reports progress from the real loading work. A load that keeps
                // allowSceneActivation false then stays at 0.9, re-queued each frame, as in Unity.
                if (op.isAsync && op.operation.progress < 0.5f)
                {
                    op.operation.progress = 0.5f;
                    sceneOperations.Add(op);
                    continue;
                }
                if (!op.isUnload && !op.operation.allowSceneActivation)
                {
                    op.operation.progress = 0.9f;
                    sceneOperations.Add(op);
                    continue;
                }
                if (op.isUnload)
                {
                    SceneData data = SceneData(op.unload.handle);
                    if (data != null && data.isLoaded)
                    {
                        Unload(data);
                    }
                }
                else
                {
                    LoadNow(op.name, op.mode);
                }
                op.operation.Complete();
            }
        }

        internal void LoadNow(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData old in loaded.ToArray())
                {
                    Unload(old);
                }
            }
            SceneData data = NewScene(name, mode);
            if (mode == LoadSceneMode.Single || activeScene == 0)
            {
                activeScene = data.handle;
                Time.levelLoadTime = Time.time;
            }
            int previous = loadingScene;
            loadingScene = data.handle;
            Suspend();
            try
            {
                if (registered.TryGetValue(name, out Action build))
                {
                    build();
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                loadingScene = previous;
                Resume();
            }
            SceneManager.RaiseLoaded(new Scene(data.handle), mode);
        }

        void Unload(SceneData data)
        {
            foreach (GameObject root in RootsOf(data.handle))
            {
                DestroyNow(root);
            }
            data.isLoaded = false;
            loaded.Remove(data);
            if (activeScene == data.handle)
            {
                activeScene = loaded.Count > 0 ? loaded[0].handle : 0;
            }
            SceneManager.RaiseUnloaded(new Scene(data.handle));
        }

        // ---- the frame ----

        internal void Frame(float deltaTime)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            float scaled = deltaTime * Time.timeScale;
            Time.unscaledTime += deltaTime;
            // Real time since startup moves here only by the deltaTime handed to the frame, never
            // by the wall clock, unlike Unity, which reads the real clock. So a test that passes
            // 1/60 for each of 60 frames sees exactly one second, however long the frames took to
            // run.
            Time.realtimeSinceStartup += deltaTime;
            Time.time += scaled;

            ProcessSceneOperations();
            ProcessDestroys();

            fixedAccumulator += scaled;
            // The accumulated scaled time runs as many FixedUpdate steps as it holds, with no cap,
            // and the Time.deltaTime set below is not clamped either. Unity limits both by
            // Time.maximumDeltaTime. For example, one frame with a deltaTime of 1 second and a
            // fixedDeltaTime of 0.02 gives 50 fixed steps here.
            while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                CallAll(0);
                coroutines.Resume(Coroutine.Wait.FixedUpdate);
                ProcessDestroys();
            }
            Time.deltaTime = scaled;

            RunStarts();
            CallAll(1);
            ProcessDestroys();
            coroutines.Resume(Coroutine.Wait.Frame);
            RunInvokes();
            ProcessDestroys();
            CallAll(2);
            ProcessDestroys();
            coroutines.Resume(Coroutine.Wait.EndOfFrame);
            ProcessDestroys();
            behaviours.RemoveAll(b => b.destroyed);
        }

        bool Runs(Behaviour b) => !b.destroyed && b.awoken && b.m_Enabled && b.m_GameObject.activeInHierarchy && !b.m_GameObject.IsAsset;

        /// <summary>Starts what is due, also what those Starts create, before the first Update.</summary>
        void RunStarts()
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                Behaviour behaviour = behaviours[i];
                if (!behaviour.started && Runs(behaviour))
                {
                    behaviour.started = true;
                    Invoke(behaviour, "Start");
                }
            }
        }

        static readonly string[] FrameMessages = { "FixedUpdate", "Update", "LateUpdate" };
        static readonly Dictionary<Type, MethodInfo[]> FrameMethods = new Dictionary<Type, MethodInfo[]>();

        /// <summary>Calls FixedUpdate (0), Update (1) or LateUpdate (2) on every running behaviour that has it.</summary>
        void CallAll(int message)
        {
            for (int i = 0, count = behaviours.Count; i < count; i++)
            {
                Behaviour behaviour = behaviours[i];
                Type type = behaviour.GetType();
                if (!FrameMethods.TryGetValue(type, out MethodInfo[] methods))
                {
                    methods = Array.ConvertAll(FrameMessages, name => FindMethod(type, name, 0));
                    FrameMethods[type] = methods;
                }
                MethodInfo method = methods[message];
                if (method != null && behaviour.started && Runs(behaviour))
                {
                    Call(method, behaviour, null);
                }
            }
        }
    }

    /// <summary>
    /// Puts the static fields of an assembly back to their first values: the values are taken once,
    /// right after each class is first initialized, and written back at every later reset.
    /// </summary>
    internal static class StaticReset
    {
        const BindingFlags Statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, List<(FieldInfo field, object value)>> FirstValues = new Dictionary<Type, List<(FieldInfo, object)>>();

        internal static void Run(Assembly assembly)
        {
            HashSet<Type> done = new HashSet<Type>();
            foreach (Type type in assembly.GetTypes())
            {
                if (!type.IsGenericTypeDefinition)
                {
                    ResetType(type, done);
                }
                for (Type b = type.BaseType; b != null; b = b.BaseType)
                {
                    if (b.IsConstructedGenericType && b.Assembly == assembly)
                    {
                        ResetType(b, done);
                    }
                }
            }
        }

        static void ResetType(Type type, HashSet<Type> done)
        {
            if (!done.Add(type))
            {
                return;
            }
            if (!FirstValues.TryGetValue(type, out List<(FieldInfo field, object value)> values))
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                values = new List<(FieldInfo, object)>();
                foreach (FieldInfo field in type.GetFields(Statics))
                {
                    if (!field.IsLiteral && !field.IsInitOnly)
                    {
                        values.Add((field, Fresh(field.GetValue(null))));
                    }
                }
                FirstValues[type] = values;
                return;
            }
            foreach ((FieldInfo field, object value) in values)
            {
                field.SetValue(null, Fresh(value));
            }
        }

        /// <summary>A collection is handed out as a new copy, so what a play adds to it goes with the play.</summary>
        static object Fresh(object value)
        {
            if (value is IDictionary dictionary)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry entry in dictionary)
                {
                    copy.Add(entry.Key, entry.Value);
                }
                return copy;
            }
            if (value is IList list && !(value is Array))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(item);
                }
                return copy;
            }
            return value;
        }
    }
}
