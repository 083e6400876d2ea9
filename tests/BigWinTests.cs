using System.Collections.Generic;
using UnityEngine.UI;
using Xunit;

// A win of five times the total bet or more shows SlotBigWinDialog counting the win up; its close lets the
// chain go on. Bets start at one line at bet 3, so the win in line bets and the win in total bets differ.
public class BigWinTests
{
	static SlotMachine Machine => Singleton<SlotMachine>.Instance;

	/// <summary>Into the slot scene at bet 3, one spin on grid, run until the big-win dialog shows; gives the sendcoin
	/// count before the spin.</summary>
	static int SpinToBigWin(TestKit kit, int[,] grid)
	{
		GamePlayFlow.Enter(kit);
		kit.Send("LowwerBarCtrl", "OnClickBetUp");
		GamePlayFlow.FixGrid(kit, SlotRand.PayoutType.HIGH_PAYOUT, grid);
		int sent = GamePlayFlow.Sent(kit);
		GamePlayFlow.Press(kit);
		Assert.True(kit.RunUntil(() => kit.Find<SlotBigWinDialog>() != null, 10));
		return sent;
	}

	[Fact]
	public void BigWinCountsUpClosesAndItsAdIsClaimed()
	{
		using var kit = new TestKit();
		// 8 8 8 8 on the middle row (line 1) pays 15 line bets: 45 coins on a total bet of 3.
		int sent = SpinToBigWin(kit, new[,] { { 1, 2, 3, 4, 5 }, { 8, 8, 8, 8, 1 }, { 2, 3, 4, 5, 6 } });
		var text = SceneTable.Get<Text>(kit.Find<SlotBigWinDialog>(), "winText");
		string paid = Machine.slotMoneyTotalPaided.ToString("N");
		Assert.True(Machine.slotMoneyTotalPaided >= 45);
		var shown = new HashSet<string>();
		Assert.True(kit.RunUntil(() => { shown.Add(text.text); return text.text == paid; }, 5));
		Assert.Contains(shown, s => s != "" && s != paid);
		Assert.Equal(sent, GamePlayFlow.Sent(kit));

		var got = new List<Ev.ServerAds.SucessfulEvent>();
		EventManager.EventDelegate<Ev.ServerAds.SucessfulEvent> listen = e => got.Add(e);
		EventManager.AddListener(listen);
		try
		{
			kit.Send("SlotBigWinDialog(Clone)", "OnAnimation_OnClose");
			Assert.True(GamePlayFlow.RunUntilSent(kit, sent));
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
		// 7 7 7 on line 1 pays 5 line bets: 15 coins, exactly five times the total bet of 3.
		int sent = SpinToBigWin(kit, new[,] { { 1, 2, 3, 4, 5 }, { 7, 7, 7, 1, 2 }, { 2, 3, 4, 5, 6 } });
		Assert.Equal(5, Machine.slotWin);
		kit.Send("SlotBigWinDialog(Clone)", "OnAnimation_OnClose");
		Assert.True(GamePlayFlow.RunUntilSent(kit, sent));

		// Three lines at bet 3: 4 4 4 on line 1 (12) and 1 1 on line 2 (2) pay 14 line bets, 4.67 times.
		kit.Send("LowwerBarCtrl", "OnClickLineUp");
		kit.Send("LowwerBarCtrl", "OnClickLineUp");
		GamePlayFlow.FixGrid(kit, SlotRand.PayoutType.LOW_PAYOUT, new[,] { { 1, 1, 3, 5, 6 }, { 4, 4, 4, 2, 3 }, { 5, 6, 1, 8, 2 } });
		GamePlayFlow.Spin(kit);
		Assert.Equal(14, Machine.slotWin);
		Assert.Null(kit.Find<SlotBigWinDialog>());
	}
}
