// Stand-in for Unity's SceneManager (no Unity here): a scene is the view Resources/Scenes/<name>.prefab; loads apply in the player loop's scene step.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            Engine.loads.Add(op);
            return op;
        }
    }
}
