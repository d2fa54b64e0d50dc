// Stand-in for the Unity engine's scene manager: a build list of scene names set by the host;
// a load happens at the end of the frame, and the host builds the scene in sceneLoaded.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static void Clear() { sceneLoaded = null; }
        internal static void Loaded(Scene scene) { sceneLoaded?.Invoke(scene, LoadSceneMode.Single); }

        public static Scene GetActiveScene() { return Host.activeScene; }

        public static void LoadScene(int sceneBuildIndex) { LoadSceneAsync(sceneBuildIndex); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            int index = System.Array.IndexOf(Host.buildList, sceneName);
            if (index < 0)
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            return index < 0 ? null : LoadSceneAsync(index);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Host.buildList.Length)
            {
                Debug.LogError("Cannot load scene: Invalid scene with build index " + sceneBuildIndex);
                return null;
            }
            var op = new AsyncOperation { sceneIndex = sceneBuildIndex };
            Host.loads.Add(op);
            return op;
        }
    }
}
