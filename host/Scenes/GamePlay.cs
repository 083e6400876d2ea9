public static partial class SceneTable
{
	// The eight slot scenes GP_*.
	static void GamePlay(string scene)
	{
	}
}
