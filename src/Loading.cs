using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes go through here; the named scene replaces the current one.
/// </summary>
public static class Loading
{
	public static void Load(string sceneName)
	{
		SceneManager.LoadScene(sceneName);
	}
}
