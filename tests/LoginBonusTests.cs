/*
 * Checks the LoginBonus scene for a new guest: the day bonus shown, the ad boost offer answered
 * Yes or No, and the Continue layer shown without an offer when the ad id request fails. Layer
 * reads a GameObject field of LoginBonusCtrl by name through SceneTable.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginBonusTests
{
	static SlotUserData User => SlotUserManager.Instance._userData;
	static GameObject Layer(TestKit kit, string field) => SceneTable.Get<GameObject>(kit.Find<LoginBonusCtrl>(), field);

	[Fact]
	public void WatchingTheAdClaimsTheExtraBoost()
	{
		using var kit = new TestKit();
		Flows.GuestToLoginBonus(kit);
		kit.Run(0.5f);
		var ctrl = kit.Find<LoginBonusCtrl>();
		Assert.Equal(new[] { "5%", "10%", "15%", "20%", "25%" }, SceneTable.Get<Text[]>(ctrl, "logInBonusTextList").Select(t => t.text));
		Assert.Equal("Day1", SceneTable.Get<Animator>(ctrl, "logInBonusAnimator").lastTrigger);
		// For day one, boostBonus holds its 5% as 0.05, compared to six decimal places.
		Assert.Equal(0.05, User.boostBonus, 6);

		kit.Send("BonusPanel", "OnAnimation_OnClose");
		kit.Run(0.9f);
		Assert.Null(kit.FindObject("BasicMessageBox"));
		// The ad box is absent at 0.9 seconds after the panel closes and present by 1.1, so it
		// comes after a delay, not with the close.
		kit.Run(0.2f);
		Assert.Equal("!!! GOT EXTRA BONUS !!!", kit.FindObject("BasicMessageBox").transform.Find("Header").GetComponent<Text>().text);
		// Button "0" accepts the ad. The claim is done once layerBtn turns active, leaving
		// boostBonusLogInAds at 2, against 1 when the offer is refused.
		kit.Send("BasicMessageBox", "OnClicked_Button", "0");
		Assert.True(kit.RunUntil(() => Layer(kit, "layerBtn").activeSelf, 5f));
		Assert.Contains("[server] claimadsloginbonus -> 2000", kit.Log);
		Assert.Equal(2, User.boostBonusLogInAds);
		Assert.False(Layer(kit, "rootofLoading").activeSelf);
	}

	[Fact]
	public void NoSkipsTheAdAndContinuesToMainMenu()
	{
		using var kit = new TestKit();
		Flows.GuestToMainMenu(kit);
		Assert.DoesNotContain("claimadsloginbonus", kit.Log);
		Assert.Equal(1, User.boostBonusLogInAds);
	}

	// The ad id request is refused (a stale session key) or gets no answer (the server is down); a box says so.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void WithoutAnAdIdTheContinueLayerComesWithoutOffer(bool serverDown)
	{
		using var kit = new TestKit();
		Flows.GuestToLoginBonus(kit);
		kit.Run(0.5f);
		// Either failure is set up before LoginBonus is loaded again, so its ad id request meets
		// it.
		if (serverDown) kit.Server.Stop();
		else User.sessionKey = "stale";
		kit.Load("LoginBonus");
		Assert.True(kit.RunUntil(() => kit.FindObject("BasicMessageBox") != null, 5f));
		// Only the stale key gets a reply line, 4103. A stopped server leaves none.
		Assert.Equal(!serverDown, kit.Log.Contains("[server] getadsloginbonus -> 4103"));
		kit.Send("BasicMessageBox", "OnClicked_Button", "0");
		kit.Send("BonusPanel", "OnAnimation_OnClose");
		kit.Run(1.1f);
		Assert.True(Layer(kit, "layerBtn").activeSelf);
		Assert.Null(kit.FindObject("BasicMessageBox"));
	}
}
