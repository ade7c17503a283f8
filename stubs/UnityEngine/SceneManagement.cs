// Stand-in of the Unity engine (not Unity): scenes are built by a loader that the host registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded { get { return true; } }
        public bool IsValid() { return name != null; }
        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> l = new List<GameObject>();
            foreach (GameObject go in EngineLoop.SceneObjects()) if (go.transform.parent == null) l.Add(go);
            return l.ToArray();
        }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static Scene active = new Scene { name = string.Empty };
        /// <summary>Builds the objects of a scene by name; the host registers it with its scene table.</summary>
        public static Action<string> loader;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static int sceneCount { get { return 1; } }

        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int buildIndex) { LoadScene(buildIndex.ToString()); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Load(sceneName, mode, null); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int buildIndex) { return LoadSceneAsync(buildIndex.ToString()); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            Load(sceneName, mode, op);
            return op;
        }

        /// <summary>As in Unity, the load takes effect at the end of the frame: the old roots (but those kept by DontDestroyOnLoad) go, then the loader builds the scene.</summary>
        static void Load(string sceneName, LoadSceneMode mode, AsyncOperation op)
        {
            EngineLoop.pendingSceneLoad = () => LoadNow(sceneName, mode, op);
        }

        /// <summary>Loads a scene at once (the start scene, or a test's).</summary>
        public static void LoadNow(string sceneName, LoadSceneMode mode = LoadSceneMode.Single, AsyncOperation op = null)
        {
            if (mode == LoadSceneMode.Single)
                foreach (GameObject go in EngineLoop.SceneObjects())
                    if (go.transform.parent == null && !go.keepOnLoad && !go.destroyed) EngineLoop.DestroyNow(go);
            active = new Scene { name = sceneName };
            if (loader != null) loader(sceneName);
            if (op != null) op.Complete();
            sceneLoaded?.Invoke(active, mode);
        }
    }
}
