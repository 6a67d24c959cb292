// Stand-in for UnityEngine.SceneManagement: scene loads at the end of the frame from the scene table (Engine.BuildScene).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.pendingScene = sceneName;
            return Engine.pendingOp = new AsyncOperation();
        }
        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);
    }
}
