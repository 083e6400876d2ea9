using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Ways into the game that other tests start from, run as a player would.</summary>
public static class Flows
{
	/// <summary>PreScene on a fresh game: Later (a guest sign-up), then the start-up chain up to the LoginBonus scene.</summary>
	public static void GuestToLoginBonus(TestKit kit)
	{
		kit.Load("PreScene");
		Assert.True(kit.RunUntil(() => kit.FindObject("btn_later") != null, 5f), "Later was not offered");
		kit.Send("PreSceneCtrl", "OnClickedLater_PopLayerFacebook");
		Assert.True(kit.RunUntilScene("LoginBonus"), "LoginBonus was not reached");
	}

	/// <summary>GuestToLoginBonus, then the bonus panel's close, No to the ad offer (the Continue layer at once) and Continue.</summary>
	public static void GuestToMainMenu(TestKit kit)
	{
		GuestToLoginBonus(kit);
		kit.Run(0.5f);
		kit.Send("BonusPanel", "OnAnimation_OnClose");
		Assert.True(kit.RunUntil(() => kit.FindObject("BasicMessageBox") != null, 5f), "The ad boost was not offered");
		kit.Send("BasicMessageBox", "OnClicked_Button", "1");
		Assert.NotNull(kit.FindObject("layerBtn"));
		kit.Send("LoginBonusCtrl", "ClickContinue");
		Assert.True(kit.RunUntilScene("MainMenu"), "MainMenu was not reached");
	}
}

/// <summary>Reaching the slot scene, fixing what its spins draw, spinning and reading the grid shown.</summary>
public static class GamePlayFlow
{
	// Galaxy Wars' symbol codes after the numbers 1 … 8.
	public const int Bonus = 9, Scatter = 10, Wild = 11;
	// The sendcoin replies SlotReelCoinCtrl has handled since Enter (its OnFinishSendCoinEvent).
	static int _handled;
	static void Handled(SlotReelCoinEvent.OnFinishSendCoinEvent e) => _handled++;

	public static SlotUserData User => Singleton<SlotUserManager>.Instance._userData;

	/// <summary>A new guest from MainMenu into GP_Spacewars (the galaxy machine).</summary>
	public static void Enter(TestKit kit)
	{
		Flows.GuestToMainMenu(kit);
		Assert.True(kit.Send("MainMenuCtrl", "OnClicked_GotoSpacewars"));
		Assert.True(kit.RunUntilScene("GP_Spacewars"));
		kit.Run(0.5f);
		_handled = 0;
		EventManager.AddListener<SlotReelCoinEvent.OnFinishSendCoinEvent>(Handled);
	}

	/// <summary>Every later spin gets this payout tier (SlotRand's schedule), its grids drawn from this seed.</summary>
	public static void FixSpins(TestKit kit, SlotRand.PayoutType tier, int seed = 1)
	{
		var rand = kit.Find<SlotRand>();
		foreach (var pool in SceneTable.Get<Dictionary<string, int[]>>(rand, "_poolPayout").Values)
			for (int i = 0; i < pool.Length; i++) pool[i] = (int)tier;
		SceneTable.Set(rand, "rand", new System.Random(seed));
	}

	/// <summary>The next spin lands on grid (rows top to bottom, columns left to right), which must fit tier (a grid
	/// outside it is rerolled): SlotRand's draws are scripted, so SlotGenerateAnswer and SlotCheckAnswer take it
	/// through their own rules. Every later draw comes from the seeded random, the tier kept (FixSpins).</summary>
	public static void FixGrid(TestKit kit, SlotRand.PayoutType tier, int[,] grid, int seed = 1)
	{
		FixSpins(kit, tier, seed);
		var rand = kit.Find<SlotRand>();
		var pool = SceneTable.Get<int[]>(rand, "_poolNumber");
		var draws = new Queue<int>();
		// RandomNo draws pool indexes 1 … length-2.
		for (int col = 0; col < grid.GetLength(1); col++)
			for (int row = 0; row < grid.GetLength(0); row++)
				draws.Enqueue(Array.FindIndex(pool, 1, pool.Length - 2, s => s == grid[row, col]));
		SceneTable.Set(rand, "rand", new Scripted(draws, seed));
	}

	class Scripted : System.Random
	{
		readonly Queue<int> _draws;
		public Scripted(Queue<int> draws, int seed) : base(seed) { _draws = draws; }
		public override int Next(int minValue, int maxValue) => _draws.Count > 0 ? _draws.Dequeue() : base.Next(minValue, maxValue);
	}

	/// <summary>The symbol each visible cell of the result strips shows (cell SlotRow{row+1} of SlotColumn3_{col+1}),
	/// as the grid above; -1 where more than one shows.</summary>
	public static int[,] Shown(TestKit kit)
	{
		var engine = kit.Find<SlotMachineEngine>();
		var grid = new int[3, 5];
		for (int col = 0; col < 5; col++)
			for (int row = 0; row < 3; row++)
				foreach (Transform s in GameObject.Find("SlotColumn3_" + (col + 1)).transform.Find("SlotRow" + (row + 1)))
					if (s.gameObject.activeSelf)
						for (int code = 1; code <= Wild; code++)
							if (engine.GetSymbolNameBySymbolIdx(code) == s.name) grid[row, col] = grid[row, col] == 0 ? code : -1;
		return grid;
	}

	/// <summary>Presses the spin button (one frame each for down and up).</summary>
	public static void Press(TestKit kit)
	{
		kit.Send("SpinStateBtnCtrl", "OnPointerDown");
		kit.Send("SpinStateBtnCtrl", "OnPointerUp");
	}

	/// <summary>The sendcoin requests the server stand-in answered so far.</summary>
	public static int Sent(TestKit kit) => Regex.Matches(kit.Log, @"\[server\] sendcoin").Count;

	/// <summary>Runs until more than sentBefore sendcoin requests went out and the game handled every reply (the
	/// server prints its line before the reply reaches the game), and, with bars, the bars are back.</summary>
	public static bool RunUntilSent(TestKit kit, int sentBefore, bool bars = true, float max = 20) =>
		kit.RunUntil(() => Sent(kit) is int n && n > sentBefore && _handled == n
			&& !(bars && SceneTable.Get<bool>(kit.Find<LowwerBarCtrl>(), "isSpin")), max);

	/// <summary>Presses the spin button (or sends the given method to LowwerBarCtrl) and runs until the spin's
	/// coins came back from the server and the bars are enabled again.</summary>
	public static void Spin(TestKit kit, string lowerBarMethod = null)
	{
		int sent = Sent(kit);
		if (lowerBarMethod != null) kit.Send("LowwerBarCtrl", lowerBarMethod);
		else Press(kit);
		Assert.True(RunUntilSent(kit, sent));
		kit.Run(0.3f);
	}
}
