// Stand-in for Unity's scene management (UnityEngine.SceneManagement), not the real engine: a load
// takes effect at the next frame, when the host builds the scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => World.pendingScene = sceneBuildIndex;
        public static void LoadSceneAsync(int sceneBuildIndex) => World.pendingScene = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = World.activeScene };
    }
}
