using GALMEZA.Page;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	// The world picker and its reward panels: daily bonus, inbox, friend rewards and gifts. Each panel starts
	// hidden and opens from its button's method (send <Component> <method>).
	static void MainMenu()
	{
		Get<GameObject>(Add<SlotMachineUpperBarButtonController>("UpperBar"), "infoStop").SetActive(false);
		Add<SeverConnect>("SeverConnect");
		MainMenuWorlds();
		MainMenuDailyBonus();
		MainMenuInbox();
		MainMenuFriends();
		MainMenuGifts();
	}

	// One button per world in game_theme_id order; a click on an unlocked one loads its slot scene.
	static void MainMenuWorlds()
	{
		var ctrl = Make("MainMenuCtrl").AddComponent<MainMenuCtrl>();
		string[] worlds = { "Spacewars", "CrazyDrive", "Safari", "Mystique", "Mafia", "Western", "Ninja", "Undead" };
		var buttons = new Button[worlds.Length];
		for (int i = 0; i < worlds.Length; i++)
		{
			string method = "OnClicked_Goto" + worlds[i];
			buttons[i] = Add<Button>("btn_" + worlds[i], ctrl.gameObject);
			buttons[i].onClick.AddListener(() => Engine.Send(ctrl, method));
		}
		Set(ctrl, "worldBtn", buttons);
	}

	// The bonus button with its countdown bar, and the dialog with five digits, the spin button and the spin
	// animation whose end event ("daily_bonus_spin_end") shows the won amount.
	static void MainMenuDailyBonus()
	{
		Add<DailyBonusManager>("DailyBonusManager");
		var bonus = Make("SMDailyBonus").AddComponent<SMDailyBonus>();
		var dialog = Make("DailyBonusDialog", bonus.gameObject);
		Set(bonus, "dialogDailyBonus", dialog);
		Set(bonus, "numberText", Many<Text>(dialog, "Number", 5));
		var spin = Add<Button>("btn_spin", dialog);
		spin.onClick.AddListener(bonus.OnClickSpinDailyBonus);
		Set(bonus, "spinBtn", spin);
		Add<Button>("btn_close", dialog).onClick.AddListener(bonus.OnClickCloseDailyBonus);
		Set(bonus, "enjoyNextTimeText", Make("enjoyNextTimeText", dialog));
		Set(bonus, "waitSyncDataText", Make("waitSyncDataText", dialog));
		Add<DialogAnimationEvent>("DailyBonusSpin", dialog).closeMessage = "daily_bonus_spin_end";
		var open = Add<Button>("btn_dailyBonus", bonus.gameObject);
		open.onClick.AddListener(bonus.OnClickDailyBonus);
		Set(bonus, "dailyBonusBtn", open);
		var bar = Make("DailyBonusTimeBar", bonus.gameObject);
		Set(bonus, "dailyBonusTimeBarObj", bar);
		Set(bonus, "dailyBonusTimeBarText", Add<Text>("TimeText", bar));
		dialog.SetActive(false);
	}

	// The inbox panel: the paged message list and the message view with its reward icons and claim button.
	static void MainMenuInbox()
	{
		var popup = Make("PopUpMessagesCtrl").AddComponent<PopUpMessagesCtrl>();
		var inbox = PagedList<MessageInBoxCtrl, MessageEntry>(popup, "panelMessage", "MessageInBox", "_messageInBoxCtrl", "rootOfMSG");
		var view = Make("MessageView", inbox.transform.parent.gameObject).AddComponent<MessageView>();
		Set(inbox, "_messageView", view);
		var root = Make("root", view.gameObject);
		Set(view, "_root", root);
		Set(view, "_labelTitle", Add<Text>("Title", root));
		Set(view, "_labelContent", Add<Text>("Content", root));
		var rewards = Make("Rewards", root);
		Set(view, "_rootRewardEntry", rewards);
		var icons = Many<Image>(rewards, "reward", 3);
		foreach (var icon in icons) Add<Text>("Quantity", icon.gameObject);
		Set(view, "_listImgRewards", icons);
		var claim = Add<Button>("btn_claim", root);
		claim.onClick.AddListener(view.OnClicked_ClaimRewards);
		Set(view, "_btnClaimed", claim);
	}

	// The friend panel: one reward row per friend-count tier, in pages.
	static void MainMenuFriends()
	{
		var popup = Make("PopUpFriendCtrl").AddComponent<PopUpFriendCtrl>();
		PagedList<FBFriendInviteCtrl, FBFriendRewardEntry>(popup, "panelInviteFriend", "FBFriendInvite", "_inviteFriendCtrl", "rootOfFriend");
	}

	// The popup's panel (field named as the object) holding the list controller L (in the popup's field listField), its
	// entry prefab E (_prefeb<E>) and the list root (_<root>) with its pages.
	static L PagedList<L, E>(Component popup, string panel, string list, string listField, string root) where L : Component where E : Component
	{
		var p = Make(panel, popup.gameObject);
		Set(popup, panel, p);
		var ctrl = Make(list, p).AddComponent<L>();
		Set(popup, listField, ctrl);
		Set(ctrl, "_prefeb" + typeof(E).Name, Prefab<E>(typeof(E).Name));
		var r = Make(root, ctrl.gameObject);
		Set(ctrl, "_" + root, r);
		Set(ctrl, "_pageCtrl", Pages(r));
		return ctrl;
	}

	// The gift panel: collect layer with its rows (each with the children ClaimGiftEntry looks up by name).
	// The rows' manager is built before GiftCtrl so it starts (and hides its rows) before GiftCtrl hides the panel.
	static void MainMenuGifts()
	{
		var gift = Make("GiftCtrl");
		var root = Make("layerRoot", gift);
		var layers = new[] { "layerFBNotConnected", "layerFBConnected", "layerSentGift", "layerCollectGift", "layerInviteFriend", "btnHeadCollect", "btnHeadSend" };
		var manager = Make("ClaimGiftEntryManager", Make(layers[3], root)).AddComponent<ClaimGiftEntryManager>();
		var rows = new System.Collections.Generic.List<ClaimGiftEntry>();
		for (int i = 0; i < 3; i++)
		{
			var row = Make("ClaimGiftEntry" + i, manager.gameObject);
			Make("img_fbProfile", Make("profile", row));
			Add<Text>("TextNameplayer", row);
			Add<Text>("Textinfo", row);
			rows.Add(row.AddComponent<ClaimGiftEntry>());
		}
		Set(manager, "listClaimGiftEntry", rows);
		var ctrl = gift.AddComponent<GiftCtrl>();
		Set(ctrl, "layerRoot", root);
		foreach (var name in layers)
			Set(ctrl, name, root.transform.Find(name)?.gameObject ?? Make(name, root));
	}

	// A PageCtrl under parent with its page list, bullets and the page / bullet prefabs it instantiates: pages of
	// two rows (PageEntry takes its rows from its first children).
	public static PageCtrl Pages(GameObject parent)
	{
		var ctrl = Make("PageCtrl", parent).AddComponent<PageCtrl>();
		var pages = Make("Pages", ctrl.gameObject);
		Set(ctrl, "_rootOfPages", pages.transform);
		Set(ctrl, "_pickerScrollRect", pages.AddComponent<Picker.PickerScrollRect>());
		var page = Prefab<PageEntry>("Page");
		Set(page, "rowCount", 2);
		Many<GameObject>(page.gameObject, "row", 2);
		Set(ctrl, "_prefebPage", page);
		var numbers = Make("PageNumber", ctrl.gameObject).AddComponent<PageNumberCtrl>();
		Set(numbers, "_rootBullets", Make("Bullets", numbers.gameObject).transform);
		Set(numbers, "_prefebBullet", Prefab<PageBulletEntry>("PageBullet"));
		Set(ctrl, "_pageNumberCtrl", numbers);
		return ctrl;
	}
}
