// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager: the scene named loads at the end of the frame; plain, only what src/ uses.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.s_nextScene = sceneName; }
	}
}
