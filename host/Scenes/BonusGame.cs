public static partial class SceneTable
{
	// BonusGame_*: the bonus minigame's own scripts are not in this code, so the scene holds only BonusGameCtrl, the
	// code's way out of a bonus scene (OnClicked_GotoGameplay).
	static void BonusGame()
	{
		Add<BonusGameCtrl>("BonusGameCtrl");
	}
}
