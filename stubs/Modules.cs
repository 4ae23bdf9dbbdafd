// Stand-in for Unity's UI, scene management and ad service, not the real ones: only the members
// the game's scripts call. The ad service shows no ad; it prints the placement asked for.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static Scene active = new Scene { buildIndex = -1, name = "" };

        // Set by the host in place of Unity's build settings: scene names by build index.
        public static string[] scenesInBuild = new string[0];

        // Raised once a scene is loaded: the host builds its objects here, as Unity's scene file would.
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            int index = Array.IndexOf(scenesInBuild, sceneName);
            if (index < 0)
                Console.WriteLine($"scene '{sceneName}' is not in the build");
            else
                LoadScene(index);
        }

        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            Engine.Clear();
            string name = sceneBuildIndex < scenesInBuild.Length ? scenesInBuild[sceneBuildIndex] : "";
            active = new Scene { buildIndex = sceneBuildIndex, name = name };
            Console.WriteLine($"scene loaded: {sceneBuildIndex} {name}");
            sceneLoaded?.Invoke(active, mode);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show(string placementId) => Console.WriteLine($"ad: {placementId}");
    }
}
