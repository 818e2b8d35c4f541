// Stand-in for Unity's SceneManager: scenes are not written; loading one destroys the active
// scene's objects (not the DontDestroyOnLoad ones), runs the host's builder for the new scene
// (Host.SceneBuilders) and raises sceneLoaded, at the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public partial struct Scene
    {
        public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
        public bool isLoaded => name != null;
        public bool IsValid() => name != null;
        public GameObject[] GetRootGameObjects()
        {
            string sceneName = name;
            return Host.GameObjects.Where(g => g.transform.parent == null && g.scene.name == sceneName).ToArray();
        }
    }

    public static partial class SceneManager
    {
        static Scene active;
        static readonly List<(string name, AsyncOperation operation)> pending = new List<(string, AsyncOperation)>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        /// <summary>
        /// Always 1 here; Unity counts every loaded scene, which can be more than one after an
        /// additive load.
        /// </summary>
        public static int sceneCount => 1;
        public static int sceneCountInBuildSettings => Host.BuildScenes.Count;

        internal static void Reset(string first)
        {
            pending.Clear();
            sceneLoaded = null;
            sceneUnloaded = null;
            active = new Scene(first, Host.BuildScenes.IndexOf(first));
        }

        public static Scene GetActiveScene() => active;
        public static Scene GetSceneByName(string name) => name == active.name ? active : default;

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);
        public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex);
        /// <summary>
        /// The mode is ignored, so an Additive load replaces the active scene as a Single load
        /// does, unlike Unity, which keeps the active scene open.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(Host.BuildScenes[sceneBuildIndex]);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var operation = new AsyncOperation();
            pending.Add((sceneName, operation));
            return operation;
        }

        internal static void ProcessLoads()
        {
            foreach (var load in pending.ToList())
            {
                pending.Remove(load);
                Scene old = active;
                active = new Scene(load.name, Host.BuildScenes.IndexOf(load.name));
                Host.SwitchScene(load.name);
                sceneUnloaded?.Invoke(old);
                sceneLoaded?.Invoke(active, LoadSceneMode.Single);
                load.operation.Complete();
            }
        }
    }

    public static class SceneUtility
    {
        /// <summary>The build index of the scene at the path (or of that name), or -1.</summary>
        public static int GetBuildIndexByScenePath(string scenePath) => Host.BuildScenes.IndexOf(System.IO.Path.GetFileNameWithoutExtension(scenePath));
    }
}
