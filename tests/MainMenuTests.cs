using System.Linq;
using GALMEZA.Page;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// MainMenu after a guest sign-up: world picker, daily bonus, inbox, friend rewards and gifts against the server stand-in.
public class MainMenuTests
{
	static double Coins => SlotUserManager.Instance._userData.coin;
	static string Text(TestKit kit, string name) => kit.FindObject(name).GetComponent<Text>().text;

	static TestKit MainMenu()
	{
		var kit = new TestKit();
		Flows.GuestToMainMenu(kit);
		kit.Run(0.5f);
		return kit;
	}

	[Fact]
	public void OnlyUnlockedWorldsCanBePickedAndAPickLoadsItsSlotScene()
	{
		using var kit = MainMenu();
		var buttons = kit.FindObject("MainMenuCtrl").GetComponentsInChildren<Button>();
		// A new player is level 1: the server unlocks galaxy (game_theme_id 1) only.
		Assert.Equal(new[] { true, false, false, false, false, false, false, false }, buttons.Select(b => b.interactable));
		kit.Send("btn_Safari", "OnPointerClick");
		kit.Run(0.5f);
		Assert.Equal("MainMenu", kit.Scene);
		kit.Send("btn_Spacewars", "OnPointerClick");
		Assert.True(kit.RunUntilScene("GP_Spacewars", 2f));
	}

	[Fact]
	public void DailyBonusSpinPaysTheDigitsShownAndRestartsTheTimer()
	{
		using var kit = MainMenu();
		kit.Send("btn_dailyBonus", "OnPointerClick");
		Assert.True(kit.RunUntil(() => kit.FindObject("DailyBonusDialog") != null && kit.FindObject("BasicWaitDialog") == null, 5f));
		Assert.Equal("0", Text(kit, "Number1"));
		Assert.Equal(10000, Coins);
		kit.Send("btn_spin", "OnPointerClick");
		kit.Run(1f);
		kit.Send("DailyBonusSpin", "OnAnimation_OnClose");
		kit.Run(0.2f);
		int won = int.Parse(string.Concat(Enumerable.Range(0, 5).Select(i => Text(kit, "Number" + i))));
		Assert.Contains(won, new[] { 1000, 2000, 5000, 10000, 20000 });
		Assert.Equal(10000 + won, Coins);
		Assert.Equal((10000 + won).ToString("N"), Text(kit, "_moneyText"));
		kit.Run(1.5f);
		Assert.Null(kit.FindObject("DailyBonusDialog"));
		Assert.False(kit.FindObject("btn_dailyBonus").GetComponent<Button>().interactable);
		Assert.StartsWith("SPECIAL BONUS IN    03:5", Text(kit, "TimeText"));
	}
}
