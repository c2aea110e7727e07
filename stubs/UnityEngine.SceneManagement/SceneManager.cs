// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
using System;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scenes are not written here: a load records the active scene's name and raises
    /// sceneLoaded on the next frame.
    /// </summary>
    public static class SceneManager
    {
        private static Scene activeScene = new Scene("title");

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return new AsyncOperation(() =>
            {
                activeScene = new Scene(sceneName);
                sceneLoaded?.Invoke(activeScene, LoadSceneMode.Single);
            });
        }

        internal static void Reset()
        {
            activeScene = new Scene("title");
            sceneLoaded = null;
        }
    }
}
