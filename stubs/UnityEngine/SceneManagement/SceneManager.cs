// Stand-in for the game engine's scene loading (not the engine itself): runs the builder the host registered.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => EngineLoop.RequestScene(sceneName);
    }
}
