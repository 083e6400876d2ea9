using OnePF;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The coin shop in the slot scene: the upper bar opens it, a coin pack's buy goes through OpenIABCtrl to the billing
// stand-in and, when paid, to the server stand-in.
public class ShopTests
{
	static SlotUserData User => GamePlayFlow.User;

	/// <summary>A guest in GP_Spacewars with the shop opened from the upper bar.</summary>
	static void OpenShop(TestKit kit)
	{
		GamePlayFlow.Enter(kit);
		Assert.True(OpenIABCtrl.instance.isInitialized);
		kit.Send("SlotMachineUpperBarButtonController", "OnBuyButtonActive");
		kit.Run(0.1f);
		Assert.True(SceneTable.Get<GameObject>(kit.Find<BuyDialogCtrl>(), "buyObj").activeSelf);
	}

	static GameObject Blocker => SceneTable.Get<GameObject>(PleaseWaitCtrl.instance, "_blocker");

	[Fact]
	public void UnpaidPurchaseShowsFailureAndKeepsCoins()
	{
		using var kit = new TestKit();
		OpenShop(kit);
		double before = User.coin;
		kit.Send("BuyDialogCtrl", "OnClickBuyCoin", "coin_1000");
		Assert.True(kit.RunUntil(() => kit.Log.Contains("purchaseFailedEvent: "), 5));
		kit.Run(0.1f);
		var dialog = SceneTable.Get<GameObject>(DialogCtrl.instance, "_dialog");
		Assert.StartsWith("purchaseFailedEvent: ", dialog.transform.Find("TextMesh0").GetComponent<Text>().text);
		Assert.Null(Blocker);
		Assert.Equal(before, User.coin);
		Assert.DoesNotContain("addtransactionpurchase", kit.Log);
		// Its OK button pops it.
		Assert.True(kit.Send("btn_ok", "OnPointerClick"));
		kit.Run(0.5f);
		Assert.Null(SceneTable.Get<GameObject>(DialogCtrl.instance, "_dialog"));
	}

	[Fact]
	public void PaidPurchaseIsConsumedSentAndSetsCoinsFromServer()
	{
		using var kit = new TestKit();
		OpenShop(kit);
		OpenIAB.SetNextPurchasePaidForTest();
		kit.Send("BuyDialogCtrl", "OnClickBuyCoin", "coin_6000");
		Assert.True(kit.RunUntil(() => kit.Log.Contains("purchaseServerSucessed :: "), 10));
		kit.Run(0.1f);
		string log = kit.Log;
		Assert.True(log.IndexOf("purchaseSucceededEvent SKU: coin_6000") < log.IndexOf("[server] addtransactionpurchase -> 200"));
		var reply = new JSONObject(log.Substring(log.IndexOf("purchaseServerSucessed :: ") + 26).Split('\n')[0]);
		Assert.Equal(reply["coin"].n, User.coin);
		Assert.Equal(User.coin.ToString("N"), SceneTable.Get<Text>(kit.Find<SlotMachineUpperBarButtonController>(), "_moneyText").text);
		Assert.Null(Blocker);
	}
}
