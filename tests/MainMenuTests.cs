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
	// The stand-in prints a request's line once its reply is out, so it may come a moment later.
	static bool Served(TestKit kit, string line) => kit.RunUntil(() => kit.Log.Contains("[server] " + line), 5f);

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
		// About four hours (the reply's Unix time is read as a float, so it is off by up to two minutes).
		Assert.Matches(@"^SPECIAL BONUS IN +0(3:5\d|4:0[0-2]):\d\d$", Text(kit, "TimeText"));
	}

	// A message with more rewards than the view's three icons is read as well.
	[Theory]
	[InlineData(1)]
	[InlineData(4)]
	public void InboxMessageIsReadThenItsRewardClaimedOnce(int rewards)
	{
		using var kit = MainMenu();
		kit.Send("PopUpMessagesCtrl", "OnClicked_TabInbox");
		Assert.True(kit.RunUntil(() => kit.Find<MessageEntry>() != null, 5f));
		Assert.NotNull(kit.FindObject("collectButton"));
		var items = kit.Find<MessageEntry>().json["item_list"];
		while (items.Count < rewards) items.Add(items[0]);
		kit.Send("MessageEntry", "OnClicked");
		kit.Run(0.5f);
		Assert.Equal("Welcome", Text(kit, "Title"));
		Assert.Equal("x1000", Text(kit, "Quantity"));
		Assert.True(Served(kit, "readmessage -> 2000"));
		kit.Send("btn_claim", "OnPointerClick");
		kit.Run(0.5f);
		Assert.True(Served(kit, "claimmessage -> 2000"));
		Assert.Equal(11000, Coins);
		Assert.Equal(11000.0.ToString("N"), Text(kit, "_moneyText"));
		// The view closed and the list came back: the reward is taken, so the row and the view offer no claim.
		Assert.Null(kit.FindObject("collectButton"));
		kit.Send("MessageEntry", "OnClicked");
		kit.Run(0.5f);
		Assert.False(kit.FindObject("btn_claim").GetComponent<Button>().interactable);
	}

	[Fact]
	public void GiftIsClaimedOnceThenGivenBack()
	{
		using var kit = MainMenu();
		kit.Send("MainMenuCtrl", "OnClicked_OpenLayerGift");
		Assert.True(kit.RunUntil(() => kit.Find<ClaimGiftEntry>() != null, 5f));
		Assert.Equal("Server", Text(kit, "TextNameplayer"));
		Assert.Equal("Sent \u0020you \u0020500\u0020 Coins", Text(kit, "Textinfo"));
		kit.Send("ClaimGiftEntry", "OnClicked_ClaimGift");
		kit.Run(0.5f);
		Assert.Equal(10500, Coins);
		Assert.Equal(10500.0.ToString("N"), Text(kit, "_moneyText"));
		// The row stays; a second claim is refused and changes nothing.
		kit.Send("ClaimGiftEntry", "OnClicked_ClaimGift");
		kit.Run(0.5f);
		Assert.True(Served(kit, "claimgift -> 400"));
		Assert.Equal(10500, Coins);
		Assert.Null(kit.FindObject("ScreenBlocker(Clone)"));
		kit.Send("ClaimGiftEntry", "OnClicked_GiftBack");
		kit.Run(0.5f);
		Assert.True(Served(kit, "sendgift -> 200"));
	}

	[Fact]
	public void InvitedFriendsUnlockAFriendRewardThatIsPaidOnce()
	{
		using var kit = MainMenu();
		kit.Send("PopUpFriendCtrl", "OnClicked_TabInviteFriend");
		Assert.True(kit.RunUntil(() => kit.Find<FBFriendRewardEntry>() != null, 5f));
		Assert.Equal(4, Object.FindObjectsOfType<FBFriendRewardEntry>().Length);
		Assert.Null(kit.FindObject("claimBtnObj"));
		// The Facebook stand-in's request dialog invites its two people.
		kit.Send("FBFriendRewardEntry", "OnClicked_InviteFriend");
		Assert.True(kit.RunUntil(() => kit.FindObject("BasicWaitDialog") == null, 5f));
		Assert.True(Served(kit, "updatefriendwithfacebook -> 2000"));
		kit.Send("PopUpFriendCtrl", "Close");
		kit.Send("PopUpFriendCtrl", "OnClicked_TabInviteFriend");
		Assert.True(kit.RunUntil(() => kit.FindObject("claimBtnObj") != null, 5f));
		var row = kit.FindObject("claimBtnObj").transform.parent.GetComponent<FBFriendRewardEntry>();
		Assert.Equal("Have 1 Friends", row.transform.Find("titleText").GetComponent<Text>().text);
		row.OnClick_Claim();
		Assert.True(kit.RunUntil(() => kit.FindObject("BasicWaitDialog") == null, 5f));
		kit.Run(0.1f);
		Assert.Equal(11000, Coins);
		Assert.Equal(11000.0.ToString("N"), Text(kit, "_moneyText"));
		// A second claim of the same tier is refused; the wait dialog still closes.
		row.OnClick_Claim();
		Assert.True(kit.RunUntil(() => kit.FindObject("BasicWaitDialog") == null, 5f));
		Assert.Contains("checkResult=ERROR", kit.Log);
		Assert.Equal(11000, Coins);
	}

	[Fact]
	public void PagesHoldFourItemsInRowsOfTwoAndEachNewPageAddsABullet()
	{
		using var kit = new TestKit();
		var pages = SceneTable.Pages(SceneTable.Make("List"));
		Engine.Frame();
		var items = Enumerable.Range(0, 5).Select(i => SceneTable.Add<MessageEntry>("item" + i)).ToArray();
		for (int i = 0; i < 4; i++) pages.AddItem(items[i]);
		var page0 = kit.FindObject("page-0(Clone)").transform;
		Assert.Equal(new[] { 2, 2 }, new[] { page0.GetChild(0).childCount, page0.GetChild(1).childCount });
		Assert.Null(kit.FindObject("page-1(Clone)"));
		pages.AddItem(items[4]);
		var page1 = kit.FindObject("page-1(Clone)").transform;
		Assert.Same(page1.GetChild(0), items[4].transform.parent);
		var bullets = kit.FindObject("Bullets").transform;
		Assert.Equal(2, bullets.childCount);
		// The first page's bullet is lit.
		Assert.True(bullets.GetChild(0).Find("_on").gameObject.activeSelf);
		Assert.False(bullets.GetChild(1).Find("_on").gameObject.activeSelf);
		// Finalized pads the last page's rows with blanks; scrolling to it lights its bullet.
		pages.Finalized();
		Assert.Equal(new[] { 2, 2 }, new[] { page1.GetChild(0).childCount, page1.GetChild(1).childCount });
		kit.FindObject("Pages").GetComponent<Picker.PickerScrollRect>().onSelectItem.Invoke(page1.gameObject);
		Assert.True(bullets.GetChild(1).Find("_on").gameObject.activeSelf);
		Assert.True(bullets.GetChild(0).Find("_off").gameObject.activeSelf);
		pages.RemoveAllItems();
		Engine.Frame();
		Assert.Null(kit.FindObject("page-0(Clone)"));
		Assert.Equal(0, bullets.childCount);
	}
}
