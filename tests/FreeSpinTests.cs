using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Free spins: three scatters (with a paying line, as a low payout) give five free spins, which run by themselves.
public class FreeSpinTests
{
	// Three scatters on the top row and a pair of 1s on the middle line: pays 2, awards 5 free spins.
	static readonly int[,] ThreeScatters = {
		{ GamePlayFlow.Scatter, 4, GamePlayFlow.Scatter, 5, GamePlayFlow.Scatter },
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
		GamePlayFlow.FixGrid(kit, SlotRand.PayoutType.LOW_PAYOUT, ThreeScatters, 2);
		double coins = User.coin, exp = User.slotExp;
		int sent = GamePlayFlow.Sent(kit);
		GamePlayFlow.Press(kit);
		Assert.True(kit.RunUntil(() => kit.Find<FreeSpinBeginDialog>() != null, 20));
		Assert.Equal(sent + 1, GamePlayFlow.Sent(kit));
		Assert.Equal(ThreeScatters, GamePlayFlow.Shown(kit));
		// The spin that lands the scatters is a paid spin: bet 1 spent (and counted as experience), 2 won.
		Assert.Equal(coins - 1 + 2, User.coin);
		Assert.Equal(exp + 1, User.slotExp);
		Assert.Equal("5", Text<FreeSpinBeginDialog>(kit, "freespinText"));
	}

	// With auto spin on, the free spins take the fast line display; the last one's win was never sent.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ScattersGiveFreeSpinsThatRunFreeAndEndWithTheirCountAndTotal(bool autoSpin)
	{
		using var kit = new TestKit();
		Award(kit);
		if (autoSpin) Assert.True(kit.Send("AutoSpinBtnCtrl", "OnAutoSpinBarFull"));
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
		if (autoSpin) return;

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
		Assert.True(GamePlayFlow.RunUntilSent(kit, GamePlayFlow.Sent(kit), bars: false));
		double coins = User.coin;
		var before = Singleton<SlotMachine>.Instance.slotTotalWinForFreeSpin;

		kit.Restart("PreScene");
		Assert.True(kit.RunUntil(() => kit.FindObject("btn_play") != null, 5f));
		kit.Send("PreSceneCtrl", "OnClickedPlay_PopLayerFacebook");
		Assert.True(kit.RunUntilScene("MainMenu"));
		// The count left is kept per theme in the saved player data.
		Assert.Equal(3, User.freespinList[User.sceneNameList["galaxy"]]);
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
