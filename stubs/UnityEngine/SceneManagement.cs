// Stand-in for Unity's scene manager: a load takes effect at the end of the frame, when every
// object not kept by DontDestroyOnLoad is destroyed and the host's builder makes the new scene.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
	}
}
