using UnityEngine;
using Xunit;

// SlotReelFiveKindController shows one SlotFiveKindDialog per five-of-a-kind line, one after another; the
// last one's close lets the chain go on.
public class FiveKindTests
{
	[Fact]
	public void OneDialogPerFiveOfAKindLineThenTheChainGoesOn()
	{
		using var kit = new TestKit();
		GamePlayFlow.Enter(kit);
		kit.Send("LowwerBarCtrl", "OnClickLineUp");
		kit.Send("LowwerBarCtrl", "OnClickLineUp");
		// Three lines (the middle, top and bottom rows): five 8s on lines 1 and 2, 50 line bets each.
		GamePlayFlow.FixGrid(kit, SlotRand.PayoutType.HIGH_PAYOUT, new[,] { { 8, 8, 8, 8, 8 }, { 8, 8, 8, 8, 8 }, { 1, 2, 3, 4, 5 } });
		int sent = GamePlayFlow.Sent(kit);
		GamePlayFlow.Press(kit);
		for (int i = 0; i < 2; i++)
		{
			Assert.True(kit.RunUntil(() => kit.Find<SlotFiveKindDialog>() != null, 10));
			var dialog = kit.Find<SlotFiveKindDialog>();
			Assert.Single(Object.FindObjectsOfType<SlotFiveKindDialog>());
			Assert.Contains("SlotFiveKindDialog(Clone)/DailogObj", kit.Show());
			kit.Run(1);
			Assert.True(dialog != null && GamePlayFlow.Sent(kit) == sent);
			kit.Send("SlotFiveKindDialog(Clone)", "OnAnimation_OnClose");
			Assert.True(kit.RunUntil(() => dialog == null, 1));
		}
		// 100 line bets on a total bet of 3: the big win comes next, then the coins.
		Assert.True(kit.RunUntil(() => kit.Find<SlotBigWinDialog>() != null, 5));
		Assert.Null(kit.Find<SlotFiveKindDialog>());
		Assert.Equal(100, Singleton<SlotMachine>.Instance.slotWin);
		kit.Send("SlotBigWinDialog(Clone)", "OnAnimation_OnClose");
		Assert.True(GamePlayFlow.RunUntilSent(kit, sent));
	}

	// The controller turned off and on again still hears the next five of a kind.
	[Fact]
	public void FiveOfAKindAfterTheControllerWasDisabledAndEnabled()
	{
		using var kit = new TestKit();
		GamePlayFlow.Enter(kit);
		var controller = kit.FindObject("SlotReelFiveKindController");
		controller.SetActive(false);
		controller.SetActive(true);
		GamePlayFlow.FixGrid(kit, SlotRand.PayoutType.HIGH_PAYOUT, new[,] { { 1, 2, 3, 4, 5 }, { 8, 8, 8, 8, 8 }, { 1, 2, 3, 4, 5 } });
		GamePlayFlow.Press(kit);
		Assert.True(kit.RunUntil(() => kit.Find<SlotFiveKindDialog>() != null, 10));
	}
}
