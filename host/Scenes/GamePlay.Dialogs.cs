using UnityEngine;

public static partial class SceneTable
{
	// The big-win, five-of-a-kind and unlock dialogs close on their animation's event (send <Prefab>(Clone)
	// OnAnimation_OnClose); the level-up dialog closes itself. The unlock dialog never shows its DailogObj, so its
	// texts stay where they are. GetBigWinAds asks the server for a big-win ad id, AdsCtrl shows the ad,
	// ClainBigWinAds claims it.
	static void GamePlayDialogs(SlotDialog dialogs)
	{
		CloseOn(Get<GameObject>(dialogs, "prefabBigWinDialog"), "bigwin_close", "winText");
		CloseOn(Get<GameObject>(dialogs, "prefabFiveKindDialog"), "fivekind_close");
		Get<GameObject>(dialogs, "prefabUnlockNewGameDialog").AddComponent<DialogAnimationEvent>().closeMessage = "unlock_newgame_close";
		Add<GetBigWinAds>("GetBigWinAds");
		Add<ClainBigWinAds>("ClainBigWinAds");
		Add<AdsCtrl>("AdsCtrl");
	}
}
