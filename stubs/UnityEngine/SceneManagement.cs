// Stand-in for Unity's SceneManager, AsyncOperation, Resources and Application: scene loads go
// through Engine and the host's SceneBuilder. Not Unity's code; written from the game's calls.

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static int activeIndex = -1;

        public static Scene GetActiveScene() => new Scene { buildIndex = activeIndex };

        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex, LoadSceneMode.Single);

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Engine.LoadScene(sceneBuildIndex, mode);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            var op = new AsyncOperation { sceneIndex = sceneBuildIndex, mode = mode };
            Engine.asyncLoads.Add(op);
            return op;
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.SceneManagement;

    // A scene load over frames: progress climbs to 0.9, then waits for allowSceneActivation.
    public class AsyncOperation
    {
        internal int sceneIndex;
        internal LoadSceneMode mode;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Resources
    {
        // Nothing is loaded from disk here, so nothing is left to unload.
        public static void UnloadUnusedAssets() { }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        // Set by the host or a test; nothing is reachable otherwise.
        public static NetworkReachability internetReachability { get; set; }
        // Stand-in only: the last URL opened and whether Quit was called.
        public static string openedURL;
        public static bool quitRequested;

        public static void OpenURL(string url)
        {
            openedURL = url;
            Engine.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            quitRequested = true;
            Engine.Log("Application.Quit");
        }
    }
}
