// Stand-in for Unity's SceneManager (no Unity here): a scene is the view Resources/Scenes/<name>.prefab; loads apply in the player loop's scene step.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Applies at the end of the current frame, or at once between frames.
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName, true);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadScene(sceneName, false);
        public static Scene GetActiveScene() => new Scene { name = Engine.scene };
    }
}
