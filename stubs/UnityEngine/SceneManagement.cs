// Stand-in for UnityEngine.SceneManagement: scenes are not files; EngineHost runs the code the player registered for the name, at the next frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string mName;
        internal Scene(string name) { mName = name; }
        public string name { get { return mName; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return EngineHost.activeScene; }

        public static void LoadScene(string sceneName) { EngineHost.RequestScene(sceneName, null); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            EngineHost.RequestScene(sceneName, op);
            return op;
        }
    }
}
