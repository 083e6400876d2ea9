// Stand-in for the Unity engine: SceneManager and Scene (the host builds each scene's objects)
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>Destroys the objects not kept by DontDestroyOnLoad, then builds the named scene (at the end of the frame).</summary>
		public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
		public static Scene GetActiveScene() => new Scene { name = Engine.scene };
	}
}
