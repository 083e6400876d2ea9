using Xunit;

/// <summary>Ways into the game that other tests start from, run as a player would.</summary>
public static class Flows
{
	/// <summary>PreScene on a fresh game: Later (a guest sign-up), then the start-up chain up to the LoginBonus scene.</summary>
	public static void GuestToLoginBonus(TestKit kit)
	{
		kit.Load("PreScene");
		Assert.True(kit.RunUntil(() => kit.FindObject("btn_later") != null, 5f), "Later was not offered");
		kit.Send("PreSceneCtrl", "OnClickedLater_PopLayerFacebook");
		Assert.True(kit.RunUntilScene("LoginBonus"), "LoginBonus was not reached");
	}

	/// <summary>GuestToLoginBonus, then the bonus panel's close, No to the ad offer (the Continue layer at once) and Continue.</summary>
	public static void GuestToMainMenu(TestKit kit)
	{
		GuestToLoginBonus(kit);
		kit.Run(0.5f);
		kit.Send("BonusPanel", "OnAnimation_OnClose");
		Assert.True(kit.RunUntil(() => kit.FindObject("BasicMessageBox") != null, 5f), "The ad boost was not offered");
		kit.Send("BasicMessageBox", "OnClicked_Button", "1");
		Assert.NotNull(kit.FindObject("layerBtn"));
		kit.Send("LoginBonusCtrl", "ClickContinue");
		Assert.True(kit.RunUntilScene("MainMenu"), "MainMenu was not reached");
	}
}
