using GALMEZA.Dialog;
using UnityEngine;

public static partial class SceneTable
{
	// The developer components, each running from Start as in the editor. Test_DialogTransition moves "Dialog" in from
	// below the screen and out again on OnClicked_MoveIn / OnClicked_MoveOut.
	static void Developer()
	{
		Logging();
		Add<Test_Log>("Test_Log");
		Add<Test_JsonNet>("Test_JsonNet");
		Add<Controller>("Controller");
		Add<GameVersion>("GameVersion");
		Add<PGConnectExample>("PGConnectExample");

		var move = Add<DialogMoveTransition>("DialogTransition");
		var dialog = Get<RectTransform>(move, "rootTransitionTarget");
		dialog.name = "Dialog";
		dialog.sizeDelta = new Vector2(600, 400);
		Set(move, "moveInType", DialogMoveTransition.MoveInType.FromScreenBottomCenter);
		Set(move, "moveOutType", DialogMoveTransition.MoveOutType.ToScreenBottomCenter);
		move.moveInSetting = new TimeSetting { duration = 0.3f };
		move.moveOutSetting = new TimeSetting { duration = 0.3f };
		Set(Add<Test_DialogTransition>("Test_DialogTransition"), "_dialogTransition", move);
	}
}
