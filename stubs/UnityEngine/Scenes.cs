// A stand-in for Unity (not the engine): scenes. The host registers each scene by name with a
// method that builds its objects; loads and unloads take effect at the end of the frame.
// See shared/ENGINE.md, section 5.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName, false);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.LoadScene(sceneName, mode == LoadSceneMode.Additive);
        }

        public static bool UnloadScene(string sceneName)
        {
            return Engine.UnloadScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.active };
        }
    }
}
