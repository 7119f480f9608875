// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement): scenes are not files here; the host
// registers, per scene name, the code that creates what the scene holds (Engine.RegisterScene). Loads
// and unloads are carried out at the start of the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene : IEquatable<Scene>
    {
        internal int handle;

        internal Scene(int handle) { this.handle = handle; }

        internal SceneData Data => Engine.world.SceneData(handle);

        public string name => Data?.name;
        public int buildIndex => Data?.buildIndex ?? -1;
        public bool isLoaded => Data != null && Data.isLoaded;
        public int rootCount => GetRootGameObjects().Length;
        public bool IsValid() => Data != null;
        public GameObject[] GetRootGameObjects() => Engine.world.RootsOf(handle);

        public bool Equals(Scene other) => handle == other.handle;
        public override bool Equals(object other) => other is Scene s && Equals(s);
        public override int GetHashCode() => handle;
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
    }

    internal sealed class SceneData
    {
        internal int handle;
        internal string name;
        internal int buildIndex;
        internal bool isLoaded;
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        public static int sceneCount => Engine.world.LoadedScenes().Count;
        public static int sceneCountInBuildSettings => Engine.world.buildScenes.Count;

        public static Scene GetActiveScene() => new Scene(Engine.world.activeScene);

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded)
            {
                return false;
            }
            Scene previous = GetActiveScene();
            Engine.world.activeScene = scene.handle;
            activeSceneChanged?.Invoke(previous, scene);
            return true;
        }

        public static Scene GetSceneAt(int index) => new Scene(Engine.world.LoadedScenes()[index].handle);

        public static Scene GetSceneByName(string name)
        {
            foreach (SceneData data in Engine.world.LoadedScenes())
            {
                if (data.name == name)
                {
                    return new Scene(data.handle);
                }
            }
            return new Scene(0);
        }

        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            foreach (SceneData data in Engine.world.LoadedScenes())
            {
                if (data.buildIndex == buildIndex)
                {
                    return new Scene(data.handle);
                }
            }
            return new Scene(0);
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.world.QueueLoad(sceneName, mode, false);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            string name = Engine.world.BuildSceneName(sceneBuildIndex);
            // A build index with no scene behind it is ignored silently here, whereas Unity logs
            // an error that the scene could not be loaded because it is not in the build settings.
            if (name != null)
            {
                Engine.world.QueueLoad(name, mode, false);
            }
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Engine.world.QueueLoad(sceneName, mode, true);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            string name = Engine.world.BuildSceneName(sceneBuildIndex);
            // An unknown build index gives null, as in Unity, but without the error message Unity
            // logs.
            return name == null ? null : Engine.world.QueueLoad(name, mode, true);
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => Engine.world.QueueUnload(GetSceneByName(sceneName));
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => Engine.world.QueueUnload(GetSceneByBuildIndex(sceneBuildIndex));
        public static AsyncOperation UnloadSceneAsync(Scene scene) => Engine.world.QueueUnload(scene);

        internal static void RaiseLoaded(Scene scene, LoadSceneMode mode) => sceneLoaded?.Invoke(scene, mode);
        internal static void RaiseUnloaded(Scene scene) => sceneUnloaded?.Invoke(scene);

        internal static void ClearEvents()
        {
            sceneLoaded = null;
            sceneUnloaded = null;
            activeSceneChanged = null;
        }
    }
}
