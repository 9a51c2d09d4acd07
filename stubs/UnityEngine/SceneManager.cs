// Stand-in for Unity's engine: UnityEngine.SceneManagement. Not Unity: a load ends the current scene at the end of the
// frame and builds the named one from the host's scene table.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.loadScene(sceneName); }

		public static void LoadScene(int buildIndex) { Engine.loadScene(new System.Collections.Generic.List<string>(Engine.scenes.Keys)[buildIndex]); }

		public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
	}
}
