// Stand-in for Unity's scene manager (namespace UnityEngine.SceneManagement): a load takes effect
// at the end of the frame, building the scene that the start registered under that build index.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => UnityPlayer.Player.LoadScene(sceneBuildIndex);
    }
}
