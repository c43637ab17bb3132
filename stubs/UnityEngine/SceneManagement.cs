// Stand-in for the Unity engine's scene loading: the host lays each scene out when sceneLoaded is raised.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;
        internal static int? requested;

        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex) => requested = sceneBuildIndex;

        internal static void Loaded(int buildIndex)
        {
            active.buildIndex = buildIndex;
            sceneLoaded?.Invoke(active);
        }
    }
}
