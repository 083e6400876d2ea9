using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The slot scene: one spin end to end.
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
		// The result strips show the generated grid.
		var grid = kit.Find<SlotGenerateAnswer>().GetAnswerInfo();
		var shown = GamePlayFlow.Shown(kit);
		for (int col = 0; col < 5; col++)
			for (int row = 0; row < 3; row++)
				Assert.Equal(grid.GetAnswerList(col, row), shown[row, col]);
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
}
