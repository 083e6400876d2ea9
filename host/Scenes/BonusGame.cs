public static partial class SceneTable
{
	// BonusGame_*: the bonus minigame's own scripts are not in this code, so the scene is empty.
	static void BonusGame(string scene)
	{
	}
}
