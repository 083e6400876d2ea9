using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The slot scene's bars: auto spin until stop, max line, the paytable, out of coins and the shop, back to the menu.
public class ControlsTests
{
	static SlotUserData User => GamePlayFlow.User;
	static int Spins(TestKit kit) => Regex.Matches(kit.Log, @"\[server\] sendcoin").Count;
	static bool Active(string name) => GameObject.Find(name) != null;
	static bool BarsBack(TestKit kit) => !SceneTable.Get<bool>(kit.Find<LowwerBarCtrl>(), "isSpin") && Active("Btn_spin_Spacewars");

	[Fact]
	public void AutoSpinRepeatsUntilStop()
	{
		using var kit = new TestKit();
		GamePlayFlow.Enter(kit);
		GamePlayFlow.FixSpins(kit, SlotRand.PayoutType.NO_PAYOUT);
		double coins = User.coin;
		// Held down until the button's bar fills (its animation's event), then released.
		kit.Send("SpinStateBtnCtrl", "OnPointerDown");
		kit.Send("AutoSpinBtnCtrl", "OnAutoSpinBarFull");
		kit.Send("SpinStateBtnCtrl", "OnPointerUp");
		Assert.True(kit.RunUntil(() => Spins(kit) >= 3, 30));
		Assert.True(Active("Btn_stop_Spacewars"));
		Assert.False(Active("Btn_spin_Spacewars"));

		Assert.True(kit.Send("Btn_stop_Spacewars", "OnPointerClick"));
		Assert.Equal(0, Singleton<SlotMachine>.Instance.slotAutoSpinCount);
		Assert.True(kit.RunUntil(() => BarsBack(kit), 20));
		kit.Run(0.5f);
		int spins = Spins(kit);
		Assert.False(Active("Btn_stop_Spacewars"));
		kit.Run(5);
		Assert.Equal(spins, Spins(kit));
		Assert.Equal(coins - spins, User.coin);
	}

	[Fact]
	public void MaxLineSpinsAtTheMachinesLinesAndBlocksASecondSpin()
	{
		using var kit = new TestKit();
		GamePlayFlow.Enter(kit);
		GamePlayFlow.FixSpins(kit, SlotRand.PayoutType.NO_PAYOUT);
		double coins = User.coin;
		kit.Send("LowwerBarCtrl", "OnClickMaxLine");
		kit.Run(0.2f);
		// The spin button pressed while the max-line spin runs.
		kit.Send("SpinStateBtnCtrl", "OnPointerDown");
		kit.Send("SpinStateBtnCtrl", "OnPointerUp");
		var ok = kit.RunUntil(() => Spins(kit) >= 1 && BarsBack(kit), 20); System.IO.File.WriteAllText("/tmp/controls_log.txt", kit.Log + kit.Show()); Assert.True(ok);
		kit.Run(3);
		Assert.Equal(1, Spins(kit));
		Assert.Equal(20, Singleton<SlotUserManager>.Instance.GetSlotLine());
		Assert.Equal(coins - 20, User.coin);
	}
}
