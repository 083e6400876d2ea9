using UnityEngine;
using Xunit;
using static GamePlayFlow;

// SlotCheckAnswer's rules on fixed grids and SlotRand's pool, for the galaxy theme of
// src/Resources/SMPointInfo.txt: numbers 1..8, then Bonus 9, Scatter 10, Wild 11.
public class SlotRulesTests
{
	SlotCheckAnswer _check;
	SlotAnswerInfo _grid;

	// A fresh game with the scene objects the checker finds, on the galaxy machine (20 lines, 3x5) or the one named.
	TestKit NewChecker(string scene = "galaxy", int lines = 20, int rows = 3)
	{
		var kit = new TestKit();
		Singleton<SlotMachine>.Instance.currSceneName = scene;
		var pointInfo = new GameObject("script--SlotPointInfo");
		pointInfo.AddComponent<SlotPointManager>();
		pointInfo.AddComponent<SlotCalculateScore>();
		_check = new GameObject("script--CheckAnswer").AddComponent<SlotCheckAnswer>();
		Engine.Frame();
		_grid = new SlotAnswerInfo(lines, rows, 5);
		_check.InitCheckAnswer(lines, 8, _grid, lines, 5, rows);
		Filler();
		return kit;
	}

	// No line can pay: reel 1 holds 3, 4, 5 and no other reel does, and there is no Wild.
	void Filler()
	{
		for (int r = 0; r < 3; r++) {
			_grid.SetAnswerList(0, r, 3 + r);
			for (int c = 1; c < 5; c++)
				_grid.SetAnswerList(c, r, new[] { 6, 8, 1 }[r]);
		}
	}

	void Row(int row, params int[] symbols)
	{
		for (int c = 0; c < symbols.Length; c++)
			_grid.SetAnswerList(c, row, symbols[c]);
	}

	int ActiveLines()
	{
		int n = 0;
		for (int i = 0; i < 20; i++)
			if (_check.GetAnswerList(i).lineActive) n++;
		return n;
	}

	[Fact]
	public void LineWinAndEachPayoutTier()
	{
		using var kit = NewChecker();
		var info = _check.CheckPayline(20);
		Assert.True(info.isPayoutNo && !info.isPayoutLow && !info.isPayoutHigh && !info.isBonus && !info.isFreespin);
		Assert.Equal(0, info.point);
		Assert.Equal(0, ActiveLines());

		// 7 7 7 on line 0 (the middle row) pays payout3 of 7 = 5 line bets.
		Row(1, 7, 7, 7);
		info = _check.CheckPayline(20);
		Assert.Equal(5, info.point);
		Assert.Equal(5, _check._point);
		Assert.True(info.isPayoutLow && !info.isPayoutHigh && !info.isPayoutNo);
		Answers ans = _check.GetAnswerList(0);
		Assert.True(ans.lineActive && !ans.isFiveKind);
		Assert.Equal(7, ans.symbol);
		Assert.Equal(3, ans.amountofSymbol);
		Assert.Equal(new Vector2(2, 1), ans.showAnsInColRow[2]);
		Assert.Equal(new Vector2(-1, -1), ans.showAnsInColRow[3]);
		Assert.Equal(1, ActiveLines());

		// The same 5 on one line bet is five times the total bet: high (and low) payout.
		info = _check.CheckPayline(1);
		Assert.True(info.isPayoutHigh && info.isPayoutLow);

		// Five of a kind: payout5 of 7.
		Row(1, 7, 7, 7, 7, 7);
		info = _check.CheckPayline(20);
		Assert.Equal(75, info.point);
		Assert.True(_check.GetAnswerList(0).isFiveKind);
	}

	[Fact]
	public void WildStandsInAndShortRunsDoNotPay()
	{
		using var kit = NewChecker();
		Row(1, 7, Wild, 7, 7);
		var info = _check.CheckPayline(20);
		Assert.Equal(20, info.point);
		Assert.Equal(4, _check.GetAnswerList(0).amountofSymbol);
		Assert.Equal(7, _check.GetAnswerList(0).symbol);

		Row(1, 7, 8, 7, 7);
		Assert.Equal(0, _check.CheckPayline(20).point);

		Filler();
		Row(1, 7, 7);
		Assert.True(_check.CheckPayline(20).isPayoutNo);

		// Symbol 2 pays from two: lines 0, 15 and 16 share the first two cells.
		Row(1, 2, 2);
		info = _check.CheckPayline(20);
		Assert.Equal(6, info.point);
		Assert.Equal(3, ActiveLines());
		Assert.Equal(2, _check.GetAnswerList(0).amountofSymbol);
	}

	[Fact]
	public void ScattersGiveFreeSpinsAndBonusLinesStartTheBonus()
	{
		using var kit = NewChecker();
		_grid.SetAnswerList(0, 0, Scatter);
		_grid.SetAnswerList(2, 2, Scatter);
		var info = _check.CheckPayline(20);
		Assert.False(info.isFreespin);
		Assert.Equal(0, _check._freespinCount);

		_grid.SetAnswerList(4, 1, Scatter);
		info = _check.CheckPayline(20);
		Assert.True(info.isFreespin);
		Assert.Equal(5, _check._freespinCount);
		Assert.Equal(0, info.point);
		Assert.Equal(3, _check._slotScatterInfo._slotScatterInColRow.Count);
		Assert.Contains(new Vector2(2, 2), _check._slotScatterInfo._slotScatterInColRow);

		Filler();
		Row(0, Bonus, Bonus);
		Assert.False(_check.CheckPayline(20).isBonus);
		Row(0, Bonus, Bonus, Bonus);
		info = _check.CheckPayline(20);
		Assert.True(info.isBonus && !info.isFreespin);
		Answers ans = _check.GetAnswerList(1);
		Assert.True(ans.lineBonusActive && !ans.lineActive);
		Assert.Equal(3, ans.countBonus);
		// Line 1 is not bet on with one line: no bonus.
		Assert.False(_check.CheckPayline(1).isBonus);
	}

	// The 50-line machines (4 rows) pair lines with their mirrors (row 3 - row): line 37 is line 36's, 1 2 2 1 0.
	[Fact]
	public void FiftyLineMachinesMirrorLine36InLine37()
	{
		using var kit = NewChecker("ninja", 50, 4);
		int[] rows = { 2, 1, 1, 2, 3 };
		for (int c = 0; c < 5; c++)
			_grid.SetAnswerList(c, rows[c], 7);
		_check.CheckPayline(50);
		Assert.True(_check.GetAnswerList(37).isFiveKind);
	}

	[Fact]
	public void SlotRandPoolAndScheduleComeFromPointInfo()
	{
		using var kit = new TestKit();
		Singleton<SlotMachine>.Instance.currSceneName = "galaxy";
		var rand = new GameObject("script--SlotRand").AddComponent<SlotRand>();
		Engine.Frame();
		rand.SlotRandInit();
		SceneTable.Set(rand, "rand", new System.Random(1));
		Assert.Equal(8, rand.highestNumber);
		Assert.Equal(Bonus, rand.BonusIdx);
		Assert.Equal(Scatter, rand.ScatterIdx);
		Assert.Equal(Wild, rand.WildIdx);

		var seen = new int[Wild + 1];
		for (int i = 0; i < 94000; i++) {
			int code = rand.RandomNo();
			Assert.InRange(code, 1, Wild);
			seen[code]++;
		}
		for (int code = 1; code <= Wild; code++)
			Assert.True(seen[code] > 0);
		// Droprate 13 of 94 for symbol 7 against 4 for Wild.
		Assert.True(seen[7] > seen[Wild]);
		// The pool's first and last slots are drawn too: symbol 1 (6 of 94) and Wild come at their rates.
		Assert.InRange(seen[1], 5600, 6400);
		Assert.InRange(seen[Wild], 3700, 4300);

		var tiers = new int[3];
		for (int i = 0; i < 100; i++)
			tiers[(int)rand.GetPoolPayoutType("galaxy")]++;
		Assert.Equal(new[] { 10, 40, 50 }, tiers);
	}

	// SlotGenerateAnswer rerolls until the grid fits the scheduled tier; one round of the schedule
	// gives exactly its high / low / no counts on 20 lines.
	[Fact]
	public void EveryScheduledTierIsGenerated()
	{
		using var kit = NewChecker();
		Singleton<SlotInfo>.Instance.LoadSlotInfo();
		var rand = new GameObject("script--SlotRand").AddComponent<SlotRand>();
		var gen = new GameObject("script--GenerateAnswer").AddComponent<SlotGenerateAnswer>();
		Engine.Frame();
		rand.SlotRandInit();
		SceneTable.Set(rand, "rand", new System.Random(1));
		gen.InitSlotGenerateAnswer(rand.highestNumber);

		var tiers = new int[3];
		for (int i = 0; i < 100; i++) {
			gen.RollAnswerSlot(20);
			double point = _check._point;
			tiers[point >= 100 ? 0 : point > 0 ? 1 : 2]++;
		}
		Assert.Equal(new[] { 10, 40, 50 }, tiers);
	}
}
