using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The next spin lands on a chosen grid: SlotRand's draws are scripted so that SlotGenerateAnswer fills
/// the given rows (symbol codes, top row first; galaxy: 1..8 numbers, 9 Bonus, 10 Scatter, 11 Wild) and
/// SlotCheckAnswer judges them. The payout tier is fixed to the one the grid falls in; a grid outside it would be
/// rerolled at random.</summary>
public static class FixedGrid
{
	public static void Next(TestKit kit, SlotRand.PayoutType tier, params string[] rows)
	{
		GamePlayFlow.FixSpins(kit, tier);
		var rand = kit.Find<SlotRand>();
		var pool = SceneTable.Get<int[]>(rand, "_poolNumber");
		var draws = new Queue<int>();
		var cells = rows.Select(r => r.Split(' ').Select(int.Parse).ToArray()).ToArray();
		for (int col = 0; col < cells[0].Length; col++)
			foreach (var row in cells)
				draws.Enqueue(Array.FindIndex(pool, 1, pool.Length - 2, s => s == row[col]));
		SceneTable.Set(rand, "rand", new Scripted(draws));
	}

	/// <summary>Presses the spin button (one frame each for down and up).</summary>
	public static void Press(TestKit kit)
	{
		kit.Send("SpinStateBtnCtrl", "OnPointerDown");
		kit.Send("SpinStateBtnCtrl", "OnPointerUp");
	}

	/// <summary>Runs until a sendcoin after the first sentBefore went out and the bars are back.</summary>
	public static bool RunUntilSent(TestKit kit, int sentBefore, float max = 20) =>
		kit.RunUntil(() => Regex.Matches(kit.Log, @"\[server\] sendcoin").Count > sentBefore
			&& !SceneTable.Get<bool>(kit.Find<LowwerBarCtrl>(), "isSpin"), max);

	public static int Sent(TestKit kit) => Regex.Matches(kit.Log, @"\[server\] sendcoin").Count;

	class Scripted : System.Random
	{
		readonly Queue<int> _draws;
		public Scripted(Queue<int> draws) : base(1) { _draws = draws; }
		public override int Next(int min, int max) => _draws.Count > 0 ? _draws.Dequeue() : base.Next(min, max);
	}
}

// Item 2: a win of five times the total bet or more shows SlotBigWinDialog counting the win up; its close lets the
// chain go on. Bets start at one line at bet 3, so the win in line bets and the win in total bets differ.
public class BigWinTests
{
	static SlotMachine Machine => Singleton<SlotMachine>.Instance;

	[Fact]
	public void BigWinCountsUpClosesAndItsAdIsClaimed()
	{
		using var kit = new TestKit();
		GamePlayFlow.Enter(kit);
		kit.Send("LowwerBarCtrl", "OnClickBetUp");
		// 8 8 8 8 on the middle row (line 1) pays 15 line bets: 45 coins on a total bet of 3.
		FixedGrid.Next(kit, SlotRand.PayoutType.HIGH_PAYOUT, "1 2 3 4 5", "8 8 8 8 1", "2 3 4 5 6");
		int sent = FixedGrid.Sent(kit);
		FixedGrid.Press(kit);
		Assert.True(kit.RunUntil(() => kit.Find<SlotBigWinDialog>() != null, 10));
		var text = SceneTable.Get<Text>(kit.Find<SlotBigWinDialog>(), "winText");
		string paid = Machine.slotMoneyTotalPaided.ToString("N");
		Assert.True(Machine.slotMoneyTotalPaided >= 45);
		var shown = new HashSet<string>();
		Assert.True(kit.RunUntil(() => { shown.Add(text.text); return text.text == paid; }, 5));
		Assert.Contains(shown, s => s != "" && s != paid);
		Assert.Equal(sent, FixedGrid.Sent(kit));

		var got = new List<Ev.ServerAds.SucessfulEvent>();
		EventManager.EventDelegate<Ev.ServerAds.SucessfulEvent> listen = e => got.Add(e);
		EventManager.AddListener(listen);
		try
		{
			kit.Send("SlotBigWinDialog(Clone)", "OnAnimation_OnClose");
			Assert.True(FixedGrid.RunUntilSent(kit, sent));
			Assert.Null(kit.Find<SlotBigWinDialog>());
			// The reply says an ad may be watched: SlotReelCoinCtrl asks GetBigWinAds for one.
			Assert.True(kit.RunUntil(() => got.Count == 1, 5));
			Assert.Equal("GetBigWinBonusAds", got[0].message);
			Assert.Equal(2, GamePlayFlow.User.canBoostBigWin);
			// The ad's own screens are not in this code; their claim is the event ClainBigWinAds answers.
			int id = int.Parse(got[0]._result["transaction_watch_ads_id"].str);
			EventManager.QueueEvent(new Ev.ServerAds.ConnectServerEvent("ClaimBigWinBonusAds", id));
			Assert.True(kit.RunUntil(() => got.Count == 2, 5));
			Assert.Equal("ClaimBigWinBonusAds", got[1].message);
			Assert.Contains("[server] claimadsbigwin -> 2000", kit.Log);
		}
		finally { EventManager.RemoveListener(listen); }
	}

	[Fact]
	public void BigWinStartsAtExactlyFiveTimesTheTotalBet()
	{
		using var kit = new TestKit();
		GamePlayFlow.Enter(kit);
		kit.Send("LowwerBarCtrl", "OnClickBetUp");
		// 7 7 7 on line 1 pays 5 line bets: 15 coins, exactly five times the total bet of 3.
		FixedGrid.Next(kit, SlotRand.PayoutType.HIGH_PAYOUT, "1 2 3 4 5", "7 7 7 1 2", "2 3 4 5 6");
		int sent = FixedGrid.Sent(kit);
		FixedGrid.Press(kit);
		Assert.True(kit.RunUntil(() => kit.Find<SlotBigWinDialog>() != null, 10));
		Assert.Equal(5, Machine.slotWin);
		kit.Send("SlotBigWinDialog(Clone)", "OnAnimation_OnClose");
		Assert.True(FixedGrid.RunUntilSent(kit, sent));

		// Three lines at bet 3: 4 4 4 on line 1 (12) and 1 1 on line 2 (2) pay 14 line bets, 4.67 times.
		kit.Send("LowwerBarCtrl", "OnClickLineUp");
		kit.Send("LowwerBarCtrl", "OnClickLineUp");
		FixedGrid.Next(kit, SlotRand.PayoutType.LOW_PAYOUT, "1 1 3 5 6", "4 4 4 2 3", "5 6 1 8 2");
		sent = FixedGrid.Sent(kit);
		FixedGrid.Press(kit);
		Assert.True(FixedGrid.RunUntilSent(kit, sent));
		Assert.Equal(14, Machine.slotWin);
		Assert.Null(kit.Find<SlotBigWinDialog>());
	}
}
