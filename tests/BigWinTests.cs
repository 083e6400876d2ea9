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

	// The big win earns an ad id; the next big win's close offers the ad. NO ends the chain; WATCH AD claims the id,
	// shows the win again and sends it with the id; a refused claim ends the chain.
	[Theory]
	[InlineData(false, false)]
	[InlineData(true, false)]
	[InlineData(true, true)]
	public void BigWinCountsUpClosesAndTheNextOneOffersItsAd(bool watchAd, bool claimedBefore)
	{
		using var kit = new TestKit();
		// 8 8 8 8 on the middle row (line 1) pays 15 line bets: 45 coins on a total bet of 3.
		var grid = new[,] { { 1, 2, 3, 4, 5 }, { 8, 8, 8, 8, 1 }, { 2, 3, 4, 5, 6 } };
		int sent = SpinToBigWin(kit, grid);
		var text = SceneTable.Get<Text>(kit.Find<SlotBigWinDialog>(), "winText");
		string paid = Machine.slotMoneyTotalPaided.ToString("N");
		Assert.True(Machine.slotMoneyTotalPaided >= 45);
		var shown = new HashSet<string>();
		Assert.True(kit.RunUntil(() => { shown.Add(text.text); return text.text == paid; }, 5));
		Assert.Contains(shown, s => s != "" && s != paid);
		Assert.Equal(sent, GamePlayFlow.Sent(kit));

		kit.Send("SlotBigWinDialog(Clone)", "OnAnimation_OnClose");
		Assert.True(GamePlayFlow.RunUntilSent(kit, sent));
		Assert.Null(kit.Find<SlotBigWinDialog>());
		// The reply says an ad may be watched: SlotReelCoinCtrl asks GetBigWinAds for one.
		Assert.True(kit.RunUntil(() => kit.Log.Contains("[server] getadsbigwin -> 2000"), 5));
		Assert.Equal(2, GamePlayFlow.User.canBoostBigWin);
		kit.Run(0.3f);
		int adID = SceneTable.Get<int>(kit.Find<SlotReelCoinCtrl>(), "adID");
		if (claimedBefore)
		{
			ServerConnect.ClaimBigWinAds(GamePlayFlow.User.usernameCode, GamePlayFlow.User.sessionKey, adID);
			Assert.True(kit.RunUntil(() => kit.Log.Contains("[server] claimadsbigwin -> 2000"), 5));
		}

		GamePlayFlow.FixGrid(kit, SlotRand.PayoutType.HIGH_PAYOUT, grid);
		sent = GamePlayFlow.Sent(kit);
		GamePlayFlow.Press(kit);
		Assert.True(kit.RunUntil(() => kit.Find<SlotBigWinDialog>() != null, 10));
		text = SceneTable.Get<Text>(kit.Find<SlotBigWinDialog>(), "winText");
		kit.Run(2);
		kit.Send("SlotBigWinDialog(Clone)", "OnAnimation_OnClose");
		Assert.NotNull(kit.FindObject("BasicMessageBox"));
		Assert.Null(kit.FindObject("winText"));
		kit.Send("BasicMessageBox", "OnClicked_Button", watchAd ? "0" : "1");
		if (watchAd && !claimedBefore)
		{
			Assert.True(kit.RunUntil(() => kit.FindObject("winText") != null, 5));
			Assert.Contains("[server] claimadsbigwin -> 2000", kit.Log);
			Assert.Equal(sent, GamePlayFlow.Sent(kit));
			Assert.NotEqual(0, adID);
			Assert.Equal(adID, GamePlayFlow.User.bigWinAdID);
			kit.Run(2);
			Assert.Equal(paid, text.text);
			kit.Send("SlotBigWinDialog(Clone)", "OnAnimation_OnClose");
		}
		Assert.True(GamePlayFlow.RunUntilSent(kit, sent));
		Assert.Null(kit.Find<SlotBigWinDialog>());
		Assert.Equal(watchAd, kit.Log.Contains("claimadsbigwin"));
		Assert.Equal(claimedBefore, kit.Log.Contains("[server] claimadsbigwin -> 4"));
		Assert.Equal(0, GamePlayFlow.User.bigWinAdID);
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
