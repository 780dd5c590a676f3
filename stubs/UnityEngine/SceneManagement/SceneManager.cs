// Stand-in for Unity's SceneManager: loading a scene clears every object and builds the scene's placeholders.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at once, or at the end of the frame when called during one.</summary>
        public static void LoadScene(string sceneName) { PlayerLoop.LoadScene(sceneName); }
    }
}
