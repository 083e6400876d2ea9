using UnityEngine;
using Xunit;

// The bonus game: a bonus line leaves for the bonus scene, and the way back shows the grid left behind.
public class BonusGameTests
{
	// Three bonus symbols on the middle line (line 1) and a pair of 1s on the top line (line 2), which pays 2.
	static readonly int[,] BonusLine = {
		{ 1, 1, 3, 4, 5 },
		{ GamePlayFlow.Bonus, GamePlayFlow.Bonus, GamePlayFlow.Bonus, 4, 5 },
		{ 6, 7, 8, 6, 7 } };

	[Fact]
	public void BonusLineGoesToTheBonusSceneAndBackToTheGridLeftBehind()
	{
		using var kit = new TestKit();
		GamePlayFlow.Enter(kit);
		kit.Send("LowwerBarCtrl", "OnClickLineUp");
		GamePlayFlow.FixGrid(kit, SlotRand.PayoutType.LOW_PAYOUT, BonusLine);
		double coins = GamePlayFlow.User.coin;
		GamePlayFlow.Press(kit);
		Assert.True(kit.RunUntil(() => kit.Find<BonusGameBeginDialog>() != null, 20));
		Assert.Equal(BonusLine, GamePlayFlow.Shown(kit));
		Assert.NotNull(GameObject.Find("line1"));
		Assert.Null(GameObject.Find("line2"));
		Assert.Contains("total paid :: 2  totalmoney :: " + coins + "\n", kit.Log);

		kit.Send("BonusGameBeginDialog(Clone)", "OnAnimation_OnClose");
		Assert.True(kit.RunUntilScene("BonusGame_galaxy", 2));
		Assert.True(Singleton<SlotMachine>.Instance.IsBackFromMinigame);

		kit.Send("BonusGameCtrl", "OnClicked_GotoGameplay");
		Assert.True(kit.RunUntilScene("MainMenu"));
		kit.Send("MainMenuCtrl", "OnClicked_GotoSpacewars");
		Assert.True(kit.RunUntilScene("GP_Spacewars"));
		kit.Run(0.5f);
		Assert.Equal(BonusLine, GamePlayFlow.Shown(kit));
		// The bars are back: a losing spin costs the two lines.
		GamePlayFlow.FixSpins(kit, SlotRand.PayoutType.NO_PAYOUT);
		GamePlayFlow.Spin(kit);
		Assert.Equal(coins - 2, GamePlayFlow.User.coin);
	}
}
