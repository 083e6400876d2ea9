using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Fixing the next spin's grid: SlotRand draws the given symbols, so SlotGenerateAnswer and SlotCheckAnswer
/// take the grid through their own rules.</summary>
public static class GridFlow
{
	// Galaxy Wars' symbol codes after the numbers 1 … 8.
	public const int Bonus = 9, Scatter = 10, Wild = 11;

	/// <summary>The next spin draws grid (rows top to bottom, columns left to right), which must fit tier; every
	/// later draw comes from the seeded random, the tier kept (GamePlayFlow.FixSpins).</summary>
	public static void FixGrid(TestKit kit, SlotRand.PayoutType tier, int[,] grid, int seed = 1)
	{
		GamePlayFlow.FixSpins(kit, tier, seed);
		var rand = kit.Find<SlotRand>();
		var pool = SceneTable.Get<int[]>(rand, "_poolNumber");
		var draws = new Queue<int>();
		for (int col = 0; col < grid.GetLength(1); col++)
			for (int row = 0; row < grid.GetLength(0); row++)
				draws.Enqueue(Array.IndexOf(pool, grid[row, col], 1));
		SceneTable.Set(rand, "rand", new Scripted(draws, seed));
	}

	class Scripted : System.Random
	{
		readonly Queue<int> _draws;
		public Scripted(Queue<int> draws, int seed) : base(seed) { _draws = draws; }
		public override int Next(int minValue, int maxValue) => _draws.Count > 0 ? _draws.Dequeue() : base.Next(minValue, maxValue);
	}

	/// <summary>The symbol each visible cell of the result strips shows, as the grid above.</summary>
	public static int[,] Shown(TestKit kit)
	{
		var engine = kit.Find<SlotMachineEngine>();
		var grid = new int[3, 5];
		for (int col = 0; col < 5; col++)
			for (int row = 0; row < 3; row++)
				foreach (Transform s in GameObject.Find("SlotColumn3_" + (col + 1)).transform.Find("SlotRow" + (row + 1)))
					if (s.gameObject.activeSelf)
						for (int code = 1; code <= Wild; code++)
							if (engine.GetSymbolNameBySymbolIdx(code) == s.name) grid[row, col] = code;
		return grid;
	}
}

// Free spins: three scatters (with a paying line, as a low payout) give five free spins, which run by themselves.
public class FreeSpinTests
{
	// Three scatters on the top row and a pair of 1s on the middle line: pays 2, awards 5 free spins.
	static readonly int[,] ThreeScatters = {
		{ GridFlow.Scatter, 4, GridFlow.Scatter, 5, GridFlow.Scatter },
		{ 1, 1, 3, 4, 5 },
		{ 6, 7, 8, 6, 7 } };

	static SlotUserData User => GamePlayFlow.User;
	// A shown text of the component's field, null while hidden.
	static string Text<T>(TestKit kit, string field) where T : Component
	{
		var text = SceneTable.Get<Text>(kit.Find<T>(), field);
		return text.gameObject.activeInHierarchy ? text.text : null;
	}
	static string Counter(TestKit kit) => Text<SlotReelFreespinController>(kit, "freespinTextMesh");

	/// <summary>Spins the scatter grid (after two ordinary wins) and runs until the begin dialog shows.</summary>
	static void Award(TestKit kit)
	{
		GamePlayFlow.Enter(kit);
		GamePlayFlow.FixSpins(kit, SlotRand.PayoutType.LOW_PAYOUT, 7);
		GamePlayFlow.Spin(kit);
		GamePlayFlow.Spin(kit);
		GridFlow.FixGrid(kit, SlotRand.PayoutType.LOW_PAYOUT, ThreeScatters, 2);
		double coins = User.coin, exp = User.slotExp;
		int sent = Regex.Matches(kit.Log, @"\[server\] sendcoin -> 2000").Count;
		kit.Send("SpinStateBtnCtrl", "OnPointerDown");
		kit.Send("SpinStateBtnCtrl", "OnPointerUp");
		Assert.True(kit.RunUntil(() => kit.Find<FreeSpinBeginDialog>() != null, 20));
		Assert.Equal(sent + 1, Regex.Matches(kit.Log, @"\[server\] sendcoin -> 2000").Count);
		Assert.Equal(ThreeScatters, GridFlow.Shown(kit));
		// The spin that lands the scatters is a paid spin: bet 1 spent (and counted as experience), 2 won.
		Assert.Equal(coins - 1 + 2, User.coin);
		Assert.Equal(exp + 1, User.slotExp);
		Assert.Equal("5", Text<FreeSpinBeginDialog>(kit, "freespinText"));
	}

	[Fact]
	public void ScattersGiveFreeSpinsThatRunFreeAndEndWithTheirCountAndTotal()
	{
		using var kit = new TestKit();
		Award(kit);
		double coins = User.coin, exp = User.slotExp;
		int mark = kit.Log.Length;
		kit.Send("FreeSpinBeginDialog(Clone)", "OnAnimation_OnClose");
		kit.Run(0.2f);
		Assert.Null(kit.Find<FreeSpinBeginDialog>());
		Assert.Equal("5", Counter(kit));

		Assert.True(kit.RunUntil(() => kit.Find<SlotFreeSpinDialog>() != null, 60));
		kit.Run(1f);
		string log = kit.Log.Substring(mark);
		Assert.Equal(new[] { "4", "3", "2", "1", "0" }, Regex.Matches(log, @"CalculateFreespin :: (\d+)").Select(m => m.Groups[1].Value));
		Assert.Equal(5, Regex.Matches(log, @"\[server\] sendcoin -> 2000").Count);
		Assert.DoesNotMatch(@"total spend :: [1-9]", log);
		// Nothing spent: the coins rose by exactly what the five spins won, which the dialog shows as their total.
		double won = User.coin - coins;
		Assert.True(won > 0);
		Assert.Equal(exp, User.slotExp);
		Assert.Equal("5", Text<SlotFreeSpinDialog>(kit, "_amountOfFreeSpin"));
		Assert.Equal(won.ToString("N"), Text<SlotFreeSpinDialog>(kit, "_amountOfWin"));
		Assert.Null(Counter(kit));

		kit.Send("SlotFreeSpinDialog(Clone)", "OnAnimation_OnClose");
		kit.Run(1f);
		Assert.Null(kit.Find<SlotFreeSpinDialog>());
		Assert.Equal(0, Singleton<SlotMachine>.Instance.freeSpin);
		Assert.Equal(0, Singleton<SlotUserManager>.Instance.GetSlotFreespinTotal());
		// The bars are back: the next spin is a paid one.
		GamePlayFlow.FixSpins(kit, SlotRand.PayoutType.NO_PAYOUT);
		GamePlayFlow.Spin(kit);
		Assert.Equal(coins + won - 1, User.coin);
	}

	[Fact]
	public void FreeSpinsLeftWhenTheGameClosesResumeOnItsNextStart()
	{
		using var kit = new TestKit();
		Award(kit);
		kit.Send("FreeSpinBeginDialog(Clone)", "OnAnimation_OnClose");
		Assert.True(kit.RunUntil(() => Counter(kit) == "3", 20));
		int sent = Regex.Matches(kit.Log, @"\[server\] sendcoin").Count;
		Assert.True(kit.RunUntil(() => Regex.Matches(kit.Log, @"\[server\] sendcoin").Count > sent, 10));
		double coins = User.coin;
		var before = Singleton<SlotMachine>.Instance.slotTotalWinForFreeSpin;

		kit.Restart("PreScene");
		Assert.True(kit.RunUntil(() => kit.FindObject("btn_play") != null, 5f));
		kit.Send("PreSceneCtrl", "OnClickedPlay_PopLayerFacebook");
		Assert.True(kit.RunUntilScene("MainMenu"));
		// The count left is kept per theme in the saved player data.
		Assert.Equal(3, User.freespinList[User.sceneNameList["galaxy"]]);
		typeof(SlotDialog).GetField("isInitialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		int mark = kit.Log.Length;
		kit.Send("MainMenuCtrl", "OnClicked_GotoSpacewars");
		Assert.Equal("GP_Spacewars", kit.Scene);
		GamePlayFlow.FixSpins(kit, SlotRand.PayoutType.LOW_PAYOUT, 2);
		Assert.True(kit.RunUntil(() => kit.Find<SlotFreeSpinDialog>() != null, 60));
		kit.Run(1f);
		Assert.Equal(new[] { "2", "1", "0" }, Regex.Matches(kit.Log.Substring(mark), @"CalculateFreespin :: (\d+)").Select(m => m.Groups[1].Value));
		// Five spins in all; the total holds the wins of both starts, and this start spent nothing.
		Assert.Equal("5", Text<SlotFreeSpinDialog>(kit, "_amountOfFreeSpin"));
		Assert.Equal((before + User.coin - coins).ToString("N"), Text<SlotFreeSpinDialog>(kit, "_amountOfWin"));
	}
}
