// Stands in for UnityEngine.SceneManagement: scenes are built from the host's scene table.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Host.sceneName };
        public static void LoadScene(string sceneName) => Host.LoadScene(sceneName, null);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Host.LoadScene(sceneName, op);
            return op;
        }
    }
}
