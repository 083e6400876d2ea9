using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The slot scene's bars: auto spin until stop, max line, the paytable, out of coins and the shop, back to the menu.
public class ControlsTests
{
	static SlotUserData User => GamePlayFlow.User;
	static bool Active(string name) => GameObject.Find(name) != null;
	static bool BarsBack(TestKit kit) => !SceneTable.Get<bool>(kit.Find<LowwerBarCtrl>(), "isSpin") && Active("Btn_spin_Spacewars");

	/// <summary>Holds the spin button down until its bar fills (the button animation's event), then lets go.</summary>
	static void StartAutoSpin(TestKit kit)
	{
		kit.Send("SpinStateBtnCtrl", "OnPointerDown");
		kit.Send("AutoSpinBtnCtrl", "OnAutoSpinBarFull");
		kit.Send("SpinStateBtnCtrl", "OnPointerUp");
	}

	static void PressSpin(TestKit kit)
	{
		GamePlayFlow.Press(kit);
		kit.Run(0.2f);
	}

	// Stop pressed between two rounds (the next one already waiting its delay) ends the run there.
	[Fact]
	public void AutoSpinRepeatsUntilStop()
	{
		using var kit = new TestKit();
		GamePlayFlow.Enter(kit);
		GamePlayFlow.FixSpins(kit, SlotRand.PayoutType.LOW_PAYOUT);
		double exp = User.slotExp;
		StartAutoSpin(kit);
		Assert.True(kit.RunUntil(() => GamePlayFlow.Sent(kit) >= 3, 30));
		Assert.True(Active("Btn_stop_Spacewars"));
		Assert.False(Active("Btn_spin_Spacewars"));

		Assert.True(kit.Send("Btn_stop_Spacewars", "OnPointerClick"));
		Assert.True(kit.RunUntil(() => BarsBack(kit), 20));
		Assert.False(Active("Btn_stop_Spacewars"));
		kit.Run(5);
		Assert.Equal(3, GamePlayFlow.Sent(kit));
		Assert.Equal(exp + 3, User.slotExp);
	}

	// OnClickMaxLine used to clear isSpin: the spin button then started a second spin over the running one (spent
	// twice, the reels never stopped).
	[Fact]
	public void MaxLineSpinsAtTheMachinesLinesAndBlocksASecondSpin()
	{
		using var kit = new TestKit();
		GamePlayFlow.Enter(kit);
		GamePlayFlow.FixSpins(kit, SlotRand.PayoutType.NO_PAYOUT);
		double coins = User.coin;
		kit.Send("LowwerBarCtrl", "OnClickMaxLine");
		PressSpin(kit);
		Assert.True(kit.RunUntil(() => GamePlayFlow.Sent(kit) >= 1 && BarsBack(kit), 20));
		kit.Run(3);
		Assert.Equal(1, GamePlayFlow.Sent(kit));
		Assert.Equal(20, Singleton<SlotUserManager>.Instance.GetSlotLine());
		Assert.Equal(coins - 20, User.coin);
	}

	[Fact]
	public void PayTableOpensOverTheBarsAndBackReturns()
	{
		using var kit = new TestKit();
		GamePlayFlow.Enter(kit);
		GamePlayFlow.FixSpins(kit, SlotRand.PayoutType.NO_PAYOUT);
		kit.Send("LowwerBarCtrl", "OnClickPayTable");
		kit.Run(0.1f);
		Assert.True(Active("PayTable"));
		Assert.All(SceneTable.Get<Button[]>(kit.Find<SlotMachineUpperBarButtonController>(), "btnList"), b => Assert.False(b.interactable));
		PressSpin(kit);
		Assert.Equal(0, GamePlayFlow.Sent(kit));

		Assert.True(kit.Send("btn_back", "OnPointerClick"));
		kit.Run(0.1f);
		Assert.False(Active("PayTable"));
		Assert.All(SceneTable.Get<Button[]>(kit.Find<SlotMachineUpperBarButtonController>(), "btnList"), b => Assert.True(b.interactable));
		GamePlayFlow.Spin(kit);
		Assert.Equal(1, GamePlayFlow.Sent(kit));
	}

	[Fact]
	public void SpinWithoutCoinsOffersTheShop()
	{
		using var kit = new TestKit();
		GamePlayFlow.Enter(kit);
		User.coin = 0.5;
		PressSpin(kit);
		Assert.NotNull(kit.Find<OutOfCoinDialog>());
		Assert.True(Active("DailogObj"));
		Assert.Equal(0.5, User.coin);
		kit.Send("OutOfCoinDialog", "OnActiveBackButton");
		kit.Run(0.1f);
		Assert.Null(kit.Find<OutOfCoinDialog>());

		PressSpin(kit);
		kit.Send("OutOfCoinDialog", "OnClickShopButton");
		kit.Run(0.1f);
		Assert.Null(kit.Find<OutOfCoinDialog>());
		Assert.True(Active("buyObj"));
		kit.Send("BuyDialogCtrl", "OnClickClose");
		kit.Run(0.1f);
		Assert.False(Active("buyObj"));
		Assert.Equal(0, GamePlayFlow.Sent(kit));
		Assert.Equal(0.5, User.coin);
	}

	// The upper bar's way back is refused while spins run (during auto spin with the stop hint), taken when idle.
	[Fact]
	public void BackToMainMenuWhenNoSpinRuns()
	{
		using var kit = new TestKit();
		GamePlayFlow.Enter(kit);
		GamePlayFlow.FixSpins(kit, SlotRand.PayoutType.NO_PAYOUT);
		StartAutoSpin(kit);
		kit.Run(0.5f);
		kit.Send("SlotMachineUpperBarButtonController", "OnClickBackToMainMenu");
		kit.Run(0.1f);
		Assert.Equal("GP_Spacewars", kit.Scene);
		Assert.True(Active("infoStop") && Active("stopText"));
		Assert.Equal("PLEASE                  AUTO SPIN FIRST", kit.FindObject("msgPopUp").GetComponent<Text>().text);
		kit.Send("infoStop", "OnAnimation_OnClose");
		kit.Run(0.1f);
		Assert.False(Active("infoStop"));

		kit.Send("Btn_stop_Spacewars", "OnPointerClick");
		Assert.True(kit.RunUntil(() => BarsBack(kit), 20));
		kit.Send("SlotMachineUpperBarButtonController", "OnClickBackToMainMenu");
		Assert.True(kit.RunUntilScene("MainMenu", 5));
	}
}
