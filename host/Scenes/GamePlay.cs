using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	// Reel layout: one row is RowOffset high, one column ColOffset wide; Column1 marks the top of the shown rows.
	const int RowOffset = 200, ColOffset = 220;

	// The eight slot scenes GP_* (GP_Spacewars … GP_Undead as MainMenuCtrl loads them; SlotInitInfo maps each to
	// its theme). Objects are added in the order their Start methods need each other: the theme name first, the
	// tables, the rules, the reel engine (builds the reel strips), then the controllers that read them.
	static void GamePlay(string scene)
	{
		string key = scene.Substring(3);
		Add<SlotInitInfo>("SlotInitInfo");
		Add<SlotInfo>("SlotInfo");
		Add<SlotRand>("script--SlotRand");
		Add<SlotGenerateAnswer>("script--GenerateAnswer");
		Add<SlotCheckAnswer>("script--CheckAnswer");
		var point = Add<SlotPointManager>("script--SlotPointInfo").gameObject;
		Add<SlotCalculateScore>(point);

		// The reels: SlotColumn{strip}_{col} for the two filler strips and the result strip, five columns (max_col).
		var reels = Make("Panel_reel");
		Make("Row1", reels).transform.localPosition = new Vector3(0, 0, 0);
		Make("RowEnd", reels).transform.localPosition = new Vector3(0, -RowOffset * 3, 0);
		Make("Column1", reels).transform.localPosition = new Vector3(-2 * ColOffset, 0, 0);
		for (int strip = 1; strip <= 3; strip++)
			for (int col = 1; col <= 5; col++)
				Make("SlotColumn" + strip + "_" + col, reels);
		var engine = Make("script--GameEngine").AddComponent<SlotMachineEngine>();
		Set(engine, "_rowOffsetPos", RowOffset);
		Set(engine, "_colOffsetPos", ColOffset);
		Set(engine, "_colOffsetStartPos", -2f * ColOffset);
		Set(engine, "_numberPrefab", NumberPrefab());
		Fill(engine);

		// Pay lines line1 … line50 (the most any machine has); the line controller looks up the first max_line.
		var lines = Make("Panel_line");
		for (int i = 1; i <= 50; i++) Make("line" + i, lines);

		Add<SlotReelAniamateLineController>("script--AnimateLineCtrl");
		Add<SlotReelCoinCtrl>("script--SlotReelCoin");
		Add<SlotReelShowAnswerCtrl>("SlotReelShowAnswerCtrl");
		Add<SlotReelFreespinController>("SlotReelFreespinController");
		Add<SlotReelLevelUpCtrl>("SlotReelLevelUpCtrl");
		Add<SlotReelFiveKindController>("SlotReelFiveKindController");
		Add<SlotLevelManger>("SlotLevelManger");

		// The bars: the lower bar's buttons, the spin and stop buttons named for this scene.
		var lower = Add<LowwerBarCtrl>("LowwerBarCtrl");
		Set(lower, "lowwerBarBtn", Many<Button>(lower.gameObject, "Btn_", 6));
		var upper = Add<SlotMachineUpperBarButtonController>("SlotMachineUpperBarButtonController");
		Set(upper, "btnList", Many<Button>(upper.gameObject, "Btn_", 4));
		Get<GameObject>(upper, "infoStop").SetActive(false);
		Add<SlotTotalBetAndWinManager>("SlotTotalBetAndWinManager");
		var spin = Add<SpinBtnCtrl>("SpinBtnCtrl");
		Set(spin, "buttonList", new[] { Add<Button>("Btn_spin_" + key, spin.gameObject).gameObject });
		var stop = Add<StopButtonCtrl>("StopButtonCtrl");
		Set(stop, "buttonList", new[] { Add<Button>("Btn_stop_" + key, stop.gameObject).gameObject });
		Add<SpinStateBtnCtrl>("SpinStateBtnCtrl");
		Add<AutoSpinBtnCtrl>("AutoSpinBtnCtrl");

		// Dialogs: SlotDialog (kept across scenes once made) instantiates its prefabs under Canvas_Dialog.
		Make("Canvas_Dialog");
		var dialogs = Make("SlotDialog").AddComponent<SlotDialog>();
		Set(dialogs, "prefabBigWinDialog", Prefab<SlotBigWinDialog>("SlotBigWinDialog").gameObject);
		Set(dialogs, "prefabFreeSpinDialog", Prefab<SlotFreeSpinDialog>("SlotFreeSpinDialog").gameObject);
		Set(dialogs, "prefabFiveKindDialog", Prefab<SlotFiveKindDialog>("SlotFiveKindDialog").gameObject);
		Set(dialogs, "prefabLevelUpDialog", Prefab<SlotLevelUpDialog>("SlotLevelUpDialog").gameObject);
		Set(dialogs, "prefabFreeSpinBeginDialog", Prefab<FreeSpinBeginDialog>("FreeSpinBeginDialog").gameObject);
		Set(dialogs, "prefabBonusBeginDialog", Prefab<BonusGameBeginDialog>("BonusGameBeginDialog").gameObject);
		Set(dialogs, "prefabOutofCoinDailog", Prefab<OutOfCoinDialog>("OutOfCoinDialog").gameObject);
		Set(dialogs, "prefabUnlockNewGameDialog", Prefab<UnlockNewGameDialog>("UnlockNewGameDialog").gameObject);
		var container = Make("SceneContainer").AddComponent<SceneContainer>();
		Set(container, "_prefebFiveKindPopUp", Get<GameObject>(dialogs, "prefabFiveKindDialog"));
		Set(container, "_prefebCongrat", Prefab<SlotBonusGameDialog>("SlotBonusGameDialog").gameObject);
		GamePlaySettings();
		GamePlayControls();
		GamePlayFreeSpin(dialogs);
		GamePlayDialogs(dialogs);
	}

	// One reel cell: a hidden child per symbol of SMPointInfo (Number_1 … Number_8, Bonus, Scatter, Wild); the
	// engine shows the drawn one.
	static GameObject NumberPrefab()
	{
		var cell = Engine.Prefab("SlotNumber");
		for (int i = 1; i <= 8; i++) Make("Number_" + i, cell).SetActive(false);
		foreach (var s in new[] { "Bonus", "Scatter", "Wild" }) Make(s, cell).SetActive(false);
		return cell;
	}
}
