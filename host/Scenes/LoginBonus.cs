using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	// The login bonus: LoginBonusCtrl fills the five day labels of its panel and sets the panel's "Day<n>" trigger.
	// The panel's close animation event (`send BonusPanel OnAnimation_OnClose`) queues "loginBonus_close", which
	// offers the ad boost; AdsCtrl shows the ad, GetLogInBonusAd / ClaimLogInBonusAd ask the server. The Continue
	// layer (layerBtn) and the loading layer start hidden.
	static void LoginBonus()
	{
		var ctrl = Make("LoginBonusCtrl").AddComponent<LoginBonusCtrl>();
		var panel = Make("BonusPanel", ctrl.gameObject);
		panel.SetActive(false);
		Set(ctrl, "rootOfLogInBonus", panel);
		Set(ctrl, "logInBonusAnimator", panel.AddComponent<Animator>());
		Set(ctrl, "logInBonusTextList", Many<Text>(panel, "Day", 5));
		Add<DialogAnimationEvent>(panel).closeMessage = "loginBonus_close";
		Fill(ctrl);
		Get<GameObject>(ctrl, "layerBtn").SetActive(false);
		Get<GameObject>(ctrl, "rootofLoading").SetActive(false);
		Add<GetLogInBonusAd>("GetLogInBonusAd");
		Add<ClaimLogInBonusAd>("ClaimLogInBonusAd");
		Add<AdsCtrl>("AdsCtrl");
	}
}
