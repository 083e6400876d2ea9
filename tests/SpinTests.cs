using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Reaching the slot scene and fixing what its spins draw.</summary>
public static class GamePlayFlow
{
	public static SlotUserData User => Singleton<SlotUserManager>.Instance._userData;

	/// <summary>A new guest from MainMenu into a slot scene (GP_Spacewars: the galaxy machine).</summary>
	public static void Enter(TestKit kit, string goTo = "OnClicked_GotoSpacewars", string scene = "GP_Spacewars")
	{
		// SlotDialog keeps its first instance in a static, as for one run of the game; each test is a new run.
		typeof(SlotDialog).GetField("isInitialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Flows.GuestToMainMenu(kit);
		Assert.True(kit.Send("MainMenuCtrl", goTo));
		Assert.True(kit.RunUntilScene(scene));
		kit.Run(0.5f);
	}

	/// <summary>Every later spin gets this payout tier (SlotRand's schedule), its grids drawn from this seed.</summary>
	public static void FixSpins(TestKit kit, SlotRand.PayoutType tier, int seed = 1)
	{
		var rand = kit.Find<SlotRand>();
		foreach (var pool in SceneTable.Get<Dictionary<string, int[]>>(rand, "_poolPayout").Values)
			for (int i = 0; i < pool.Length; i++) pool[i] = (int)tier;
		SceneTable.Set(rand, "rand", new System.Random(seed));
	}

	/// <summary>Presses the spin button (or sends the given method to LowwerBarCtrl) and runs until the spin's
	/// coins came back from the server and the bars are enabled again.</summary>
	public static void Spin(TestKit kit, string lowerBarMethod = null)
	{
		int sent = Regex.Matches(kit.Log, @"\[server\] sendcoin").Count;
		if (lowerBarMethod != null)
			kit.Send("LowwerBarCtrl", lowerBarMethod);
		else
		{
			kit.Send("SpinStateBtnCtrl", "OnPointerDown");
			kit.Send("SpinStateBtnCtrl", "OnPointerUp");
		}
		Assert.True(kit.RunUntil(() => Regex.Matches(kit.Log, @"\[server\] sendcoin").Count > sent
			&& !SceneTable.Get<bool>(kit.Find<LowwerBarCtrl>(), "isSpin"), 20));
		kit.Run(0.3f);
	}
}

// The slot scene: one spin end to end, and the level rising at its threshold.
public class SpinTests
{
	static SlotUserData User => GamePlayFlow.User;
	static string Text(string obj, string child) => GameObject.Find(obj).transform.Find(child).GetComponent<Text>().text;

	[Fact]
	public void SpinSpendsPaysLandsAndSendsCoins()
	{
		using var kit = new TestKit();
		GamePlayFlow.Enter(kit);
		Assert.Equal("galaxy", Singleton<SlotMachine>.Instance.currSceneName);
		kit.Send("LowwerBarCtrl", "OnClickLineUp");
		kit.Send("LowwerBarCtrl", "OnClickBetUp");
		kit.Run(0.1f);
		Assert.Equal("2", Text("LowwerBarCtrl", "lineText"));
		Assert.Equal("3", Text("LowwerBarCtrl", "betText"));
		Assert.Equal("6.00", Text("SlotTotalBetAndWinManager", "totalBet"));

		GamePlayFlow.FixSpins(kit, SlotRand.PayoutType.LOW_PAYOUT);
		double coins = User.coin, exp = User.slotExp;
		GamePlayFlow.Spin(kit);
		var check = kit.Find<SlotCheckAnswer>();
		Assert.True(check._point > 0 && check._freespinCount == 0);
		// The result strips show the generated grid: cell SlotRow{row+1} of SlotColumn3_{col+1}.
		var grid = kit.Find<SlotGenerateAnswer>().GetAnswerInfo();
		var engine = kit.Find<SlotMachineEngine>();
		for (int col = 0; col < 5; col++)
			for (int row = 0; row < 3; row++)
			{
				var cell = GameObject.Find("SlotColumn3_" + (col + 1)).transform.Find("SlotRow" + (row + 1));
				var shown = new List<string>();
				foreach (Transform s in cell) if (s.gameObject.activeSelf) shown.Add(s.name);
				Assert.Equal(new[] { engine.GetSymbolNameBySymbolIdx(grid.GetAnswerList(col, row)) }, shown);
			}
		// Spent bet x lines, won point x bet plus the login boost; the server's reply holds the same.
		double win = check._point * 3 + (int)(check._point * 3 * User.boostBonus * User.boostBonusLogInAds);
		double expected = coins - 6 + win;
		Assert.Equal(expected, User.coin);
		Assert.Equal(exp + 6, User.slotExp);
		Assert.Equal(expected.ToString("N"), Text("SlotMachineUpperBarButtonController", "_moneyText"));
		Assert.Equal(win.ToString(), Text("SlotTotalBetAndWinManager", "totalWin"));
		Assert.Contains("total paid :: " + win + "  totalmoney :: " + expected, kit.Log);

		// The bars are back: a second spin (a loss) starts from the lower bar.
		GamePlayFlow.FixSpins(kit, SlotRand.PayoutType.NO_PAYOUT);
		GamePlayFlow.Spin(kit, "OnClickSpin");
		Assert.Equal(expected - 6, User.coin);
		Assert.Equal(exp + 12, User.slotExp);
	}

	// Level 2 needs 200 experience (paided_money in SMLevelInfo); each coin spent is one.
	[Fact]
	public void LevelRisesWhenExperienceReachesTheThreshold()
	{
		using var kit = new TestKit();
		GamePlayFlow.Enter(kit);
		kit.Send("LowwerBarCtrl", "OnClickLineDown");
		kit.Send("LowwerBarCtrl", "OnClickBetUp");
		kit.Send("LowwerBarCtrl", "OnClickBetUp");
		GamePlayFlow.FixSpins(kit, SlotRand.PayoutType.NO_PAYOUT);
		Assert.Equal(100, Singleton<SlotUserManager>.Instance.GetSlotTotalBet());

		GamePlayFlow.Spin(kit);
		Assert.Equal(100, User.slotExp);
		Assert.Equal(1, User.slotLevel);
		Assert.Null(kit.Find<SlotLevelUpDialog>());

		GamePlayFlow.Spin(kit);
		Assert.Equal(200, User.slotExp);
		Assert.Equal(2, User.slotLevel);
		Assert.Equal("2", Text("SlotMachineUpperBarButtonController", "_levelText"));
		Assert.Equal("0.00/400.00", Text("SlotMachineUpperBarButtonController", "_expText"));
	}
}
