using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Fixing the next spin's grid: SlotRand draws the given symbols, so SlotGenerateAnswer and SlotCheckAnswer
/// take the grid through their own rules.</summary>
public static class GridFlow
{
	// Galaxy Wars' symbol codes after the numbers 1 … 8.
	public const int Bonus = 9, Scatter = 10, Wild = 11;

	/// <summary>The next spin draws grid (rows top to bottom, columns left to right) and must fit tier; every later
	/// draw comes from the seeded random with the tier kept.</summary>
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
}

public class FreeSpinTests
{
	static SlotUserData User => GamePlayFlow.User;
	static SlotMachine Machine => Singleton<SlotMachine>.Instance;

	[Fact]
	public void Explore()
	{
		using var kit = new TestKit();
		GamePlayFlow.Enter(kit);
		GridFlow.FixGrid(kit, SlotRand.PayoutType.LOW_PAYOUT, new[,] {
			{ GridFlow.Scatter, 4, GridFlow.Scatter, 5, GridFlow.Scatter },
			{ 1, 1, 3, 4, 5 },
			{ 6, 7, 8, 6, 7 } });
		double coins = User.coin, exp = User.slotExp;
		int mark = kit.Log.Length;
		kit.Send("SpinStateBtnCtrl", "OnPointerDown");
		kit.Send("SpinStateBtnCtrl", "OnPointerUp");
		kit.RunUntil(() => kit.Find<FreeSpinBeginDialog>() != null, 20);
		kit.Run(0.5f);
		System.IO.File.WriteAllText("/tmp/fs/log1.txt", kit.Log.Substring(mark) + "\n---SHOW---\n" + kit.Show() + $"\ncoins {coins} -> {User.coin} exp {exp} -> {User.slotExp} free {Machine.freeSpin}\n");
		mark = kit.Log.Length;
		kit.Send("FreeSpinBeginDialog(Clone)", "OnAnimation_OnClose");
		kit.RunUntil(() => kit.Find<SlotFreeSpinDialog>() != null, 120);
		kit.Run(1f);
		System.IO.File.WriteAllText("/tmp/fs/log2.txt", kit.Log.Substring(mark) + "\n---SHOW---\n" + kit.Show() + $"\ncoins {User.coin} exp {User.slotExp} free {Machine.freeSpin} total {Machine.slotTotalWinForFreeSpin}\n");
		mark = kit.Log.Length;
		kit.Send("SlotFreeSpinDialog(Clone)", "OnAnimation_OnClose");
		kit.Run(3f);
		System.IO.File.WriteAllText("/tmp/fs/log3.txt", kit.Log.Substring(mark) + "\n---SHOW---\n" + kit.Show() + $"\ncoins {User.coin} exp {User.slotExp} free {Machine.freeSpin}\n");
	}
}
