// Plain stand-in for the Unity engine: replaces UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode).
// Scenes are the names the host registers with Engine.RegisterScenes; a load takes effect at the next frame.

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0 }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        /// <summary>Matches the name ignoring case; an unknown name logs an error and loads nothing.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            int index = Engine.SceneIndex(sceneName);
            if (index < 0) Engine.Record($"error: Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
            else Engine.RequestLoad(index);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (Engine.SceneExists(sceneBuildIndex)) return Engine.RequestLoadAsync(sceneBuildIndex);
            Engine.Record($"error: Scene with build index {sceneBuildIndex} couldn't be loaded");
            return null;
        }
    }
}
