/*
 * Runs the start-up scene through its sign-in paths: guest sign-up, a returning saved player,
 * log-out then a new guest, Facebook bind and sign-up across fresh installs, and server or network
 * failures. Press waits up to five seconds for a button's object before sending the PreSceneCtrl
 * method, and fails with the button's name if it never appears. kit.Restart keeps the saved files
 * in kit.DataPath, while deleting them after Engine.Quit and Engine.Reset gives a new install.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PreSceneTests
{
	static SlotUserData User => Singleton<SlotUserManager>.Instance._userData;

	static void Press(TestKit kit, string button, string method)
	{
		Assert.True(kit.RunUntil(() => kit.FindObject(button) != null, 5f), button + " was not offered");
		kit.Send("PreSceneCtrl", method);
	}

	[Fact]
	public void GuestSignsUpThenChainReachesLoginBonus()
	{
		using var kit = new TestKit();
		Flows.GuestToLoginBonus(kit);
		Assert.Contains("[server] signup -> 2000", kit.Log);
		Assert.Contains("[server] getgamebalance -> 2000", kit.Log);
		Assert.Contains("[server] getdailybonus -> 2000", kit.Log);
		Assert.Contains("[server] getloginbonus -> 2000", kit.Log);
	}

	[Fact]
	public void ReturningPlayerIsReloadedPlaysAndGoesToMainMenuWhenBonusTakenToday()
	{
		using var kit = new TestKit();
		Flows.GuestToLoginBonus(kit);
		string name = User.usernameCode, key = User.sessionKey;
		User.coin = 12345;
		User.slotLevel = 7;
		// Coin and level are changed in memory before the restart, so finding them afterwards
		// shows they were saved and loaded back.
		kit.Restart("PreScene");
		// The saved player is loaded as it was left.
		Assert.True(Singleton<SlotUserManager>.Instance._isUserLogedIn);
		Assert.Equal((12345d, 7, key), (User.coin, User.slotLevel, User.sessionKey));
		// A known player is offered Play, not Later.
		Assert.Null(kit.FindObject("btn_later"));
		Press(kit, "btn_play", "OnClickedPlay_PopLayerFacebook");
		Assert.True(kit.RunUntilScene("MainMenu"));
		Assert.Contains("[server] authenticate -> 2000", kit.Log);
		// getloginbonus is answered 4802 here, and the flow goes on to MainMenu instead of
		// LoginBonus.
		Assert.Contains("[server] getloginbonus -> 4802", kit.Log);
		Assert.Equal(name, User.usernameCode);
	}

	[Fact]
	public void AfterALogOutANewGuestGetsItsOwnSaveNotThePreviousPlayersData()
	{
		using var kit = new TestKit();
		GamePlayFlow.Enter(kit);
		string file = User.fileID;
		// A leftover free spin count on the logged-out player must not reach the next guest, who
		// gets a different fileID and a count of zero.
		User.freespinList[User.sceneNameList["galaxy"]] = 3;
		kit.Send("SlotReelCoinCtrl", "OnClickOKLogOutFB");
		Press(kit, "btn_later", "OnClickedLater_PopLayerFacebook");
		Assert.True(kit.RunUntilScene("LoginBonus"));
		Assert.NotEqual(file, User.fileID);
		Assert.Equal(0, User.freespinList[User.sceneNameList["galaxy"]]);
	}

	[Fact]
	public void FacebookBindsAKnownPlayerAndSignsUpANewInstallToTheSameAccount()
	{
		using var kit = new TestKit();
		Flows.GuestToLoginBonus(kit);
		string name = User.usernameCode;
		kit.Restart("PreScene");
		// The same install restarted: Facebook binds the saved guest, then authenticates.
		Press(kit, "btn_facebook", "OnClicked_ConnectToFacebook");
		Assert.True(kit.RunUntilScene("MainMenu"));
		Assert.Contains("[server] bindfacebook -> 2000", kit.Log);
		Assert.Contains("[server] authenticate -> 2000", kit.Log);

		// A new install: no saved player, so Facebook signs up by the Facebook id, which the server knows.
		Engine.Quit();
		Engine.Reset();
		// Deleting every file under DataPath after Quit and Reset leaves no saved player, as on a
		// new install.
		foreach (var f in Directory.GetFiles(kit.DataPath)) File.Delete(f);
		kit.Load("PreScene");
		Press(kit, "btn_facebook", "OnClicked_ConnectToFacebook");
		Assert.True(kit.RunUntilScene("MainMenu"));
		// The sign-up by Facebook id lands on the first guest's account, so the username matches.
		Assert.Equal(name, User.usernameCode);

		// A guest on another new install cannot bind that Facebook id: the server's refusal is shown, no wait is left.
		Engine.Quit();
		Engine.Reset();
		foreach (var f in Directory.GetFiles(kit.DataPath)) File.Delete(f);
		// This new guest's bind of the same id is refused: the box body carries the server's text,
		// and no wait dialog is left behind.
		Flows.GuestToLoginBonus(kit);
		kit.Restart("PreScene");
		Press(kit, "btn_facebook", "OnClicked_ConnectToFacebook");
		Assert.True(kit.RunUntil(() => kit.FindObject("BasicMessageBox") != null, 5f));
		Assert.Equal("facebook id belongs to another player", kit.FindObject("Body").GetComponent<Text>().text);
		Assert.Null(kit.FindObject("BasicWaitDialog"));
	}

	[Fact]
	public void SignUpTheServerDoesNotAnswerShowsTheServerIssue()
	{
		using var kit = new TestKit("PreScene");
		// The server is stopped before Later is pressed, so the sign-up gets no answer, and a
		// message box is expected within ten seconds.
		kit.Server.Stop();
		Press(kit, "btn_later", "OnClickedLater_PopLayerFacebook");
		Assert.True(kit.RunUntil(() => kit.FindObject("BasicMessageBox") != null, 10f));
	}

	[Fact]
	public void OfflineShowsUnableToConnectAndRetryGoesOnOnceOnline()
	{
		using var kit = new TestKit();
		// Offline is set before loading, so the first connection check fails. A retry while still
		// offline keeps the dialog, and the Facebook layer never shows.
		kit.Offline = true;
		kit.Load("PreScene");
		kit.Run(1f);
		Assert.NotNull(kit.Find<UnableToConnectDialog>());
		Assert.Null(kit.FindObject("layerConnectFacebook"));
		kit.Send("UnableToConnectDialog", "OnActiveRetryButton");
		kit.Run(1f);
		Assert.NotNull(kit.Find<UnableToConnectDialog>());
		kit.Offline = false;
		kit.Send("UnableToConnectDialog", "OnActiveRetryButton");
		kit.Run(1f);
		Assert.Null(kit.Find<UnableToConnectDialog>());
		Assert.NotNull(kit.FindObject("btn_later"));
	}

	[Fact]
	public void FailedBalanceFetchKeepsTheSavedBalance()
	{
		using var kit = new TestKit();
		Flows.GuestToLoginBonus(kit);
		kit.Restart("PreScene");
		string saved = Path.Combine(kit.DataPath, "SMPointInfo");
		// A saved balance is written before the failing fetch, so finding the file unchanged
		// afterwards shows the failure didn't overwrite it.
		File.WriteAllText(saved, "{\"gamebalance\":{\"gbversion\":\"9\"}}");
		kit.Server.Stop();
		// The fetch is queued directly with the saved user's name and session key while the server
		// is stopped, not reached through the scene flow.
		EventManager.QueueEvent(new SlotGameBalanceEvent.OnGetGameBalance(User.usernameCode, User.sessionKey));
		Assert.True(kit.RunUntil(() => kit.Log.Contains("OnGetGameBalanceFail"), 10f));
		Assert.Equal("{\"gamebalance\":{\"gbversion\":\"9\"}}", File.ReadAllText(saved));
		Assert.Equal("Unable to connect server.", kit.FindObject("TextMesh0").GetComponent<UnityEngine.UI.Text>().text);
	}
}
