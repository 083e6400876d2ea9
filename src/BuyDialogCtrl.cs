/*
 * Drives the coin shop panel. It announces in-app purchase setup when it starts and opens the
 * panel when an OnOpenShop event arrives while it is enabled. A coin button click becomes a queued
 * OnBuyProduct event, and coin, level and spend totals from JSON server replies are written into
 * the shared SlotUserManager data. Opening the panel queues events that lock the lower and upper
 * bars, and OnClickClose queues the matching events that restore them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class BuyDialogCtrl : MonoBehaviour
{
	[SerializeField] private GameObject buyObj;
	/// <summary>
	/// This is raised from Start rather than OnEnable, so disabling and re-enabling the object does
	/// not announce initialization again.
	/// </summary>
	void Start () {
        Debug.Log("[BuyDialogCtrl]Start() : Trigger InAppInit");
        EventManager.TriggerEvent(new SlotBarEvent.OnInAppPurchaseInitialized());
    }

    void Update () {
	
	}
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means the panel reacts to OnOpenShop only
    /// while this object is active; OutOfCoinDialog's shop button is one sender of that event.
    /// </summary>
    void OnEnable() {
        Debug.Log("[BuyDialogCtrl]OnEnable() : AddListener");
        EventManager.AddListener<SlotBarEvent.OnOpenShop>(OpenBuyDialog);
    }
    void OnDisable()
    {
        Debug.Log("[BuyDialogCtrl]OnEnable() : RemoveListener");
        EventManager.RemoveListener<SlotBarEvent.OnOpenShop>(OpenBuyDialog);
    }

	public void OpenBuyDialog(SlotBarEvent.OnOpenShop tEvent)
    {
		Debug.Log("OpenBuyDialog");
        EventManager.QueueEvent(new SlotEvent.OnDisableInteracableLowerBar());
        EventManager.QueueEvent(new SlotEvent.OnDeactiveUpperBarEvent(false));
        buyObj.SetActive(true);
    }
	
	/// <summary>
	/// The sku is passed through unchanged in the queued OnBuyProduct event; the purchase itself is
	/// handled by whatever listens for that event.
	/// </summary>
	public void OnClickBuyCoin(string sku)
	{
		GALMEZA.Audio.AudioManager.Instance.PlaySound("Sound/shop_buy" , "SFX" , Singleton<OptionData>.Instance._data.sfxVol);
		EventManager.QueueEvent(new SlotBarEvent.OnBuyProduct(sku));
	}

	void purchaseServerFailed(string message)
	{
		Debug.LogError("purchaseServerFailed: " + message);
	}

	/// <summary>
	/// Only the code "200" changes state. The "coin" field replaces the user's coin total outright
	/// rather than adding to it, the money display is told to refresh, and the panel closes. Any
	/// other code, including "498" and "442", leaves everything as it was.
	/// </summary>
	void purchaseServerSucessed(string message)
	{
	    Debug.Log("purchaseServerSucessed :: " + message);
	    JSONObject j = new JSONObject(message);
	    var strcode = j["code"].ToString();
	    strcode = Psss.removeQuotes(strcode);

	    if (strcode.CompareTo("200") == 0)
	    {
	        string totalcoin = Psss.removeQuotes(j["coin"].ToString());
	        // double.Parse throws on text that is not a number, so a "200" reply must carry a
	        // numeric coin value.
	        double gold = double.Parse(totalcoin);
	        Singleton<SlotUserManager>.Instance._userData.coin = gold;
	        EventManager.QueueEvent(new SlotInfoEvent.OnSetMoney());
	        OnClickClose();
	    }
	    else if (strcode.CompareTo("498") == 0 || strcode.CompareTo("442") == 0)
	    {
	    }
	}

	/// <summary>
	/// Codes "200", "201" and "454" update the balance. "200" also sets the slot level from the
	/// numeric "lv" field, where the int cast truncates 3.9 to 3, and the slot experience from
	/// "totalspendcoin". "498" and "442" are ignored, and every other code is handed to
	/// sendMoneyCallBackFailed for logging.
	/// </summary>
	void sendMoneyCallBackSucessed(string message)
	{
	    JSONObject j = new JSONObject(message);
	    var strcode = j["code"].ToString();
	    strcode = Psss.removeQuotes(strcode);

	    string totalcoin = string.Empty;

	    double gold = 0;
	    if (strcode.CompareTo("200") == 0)
	    {
	        // This checks the raw message text, not the parsed keys. Without "totalcoin", nothing
	        // is updated and slotMoneyTotalSpend is not reset.
	        if (message.Contains("totalcoin"))
	        {
	            totalcoin = j["totalcoin"].ToString();
	            totalcoin = Psss.removeQuotes(totalcoin);
	            gold = double.Parse(totalcoin);

                Singleton<SlotUserManager>.Instance._userData.slotLevel = (int)j["lv"].n;
                Singleton<SlotUserManager>.Instance._userData.slotExp = double.Parse(Psss.removeQuotes(j["totalspendcoin"].ToString()));
	            // A total of 0 or less keeps the current coin value, so a reply with totalcoin "0"
	            // only resets the spend counter.
	            if (gold > 0)
	            {
                    Singleton<SlotUserManager>.Instance._userData.coin = gold;
	                EventManager.QueueEvent(new SlotInfoEvent.OnSetMoney());
	            }

	            // This is cleared whenever the reply carried a totalcoin field, whether or not the
	            // coin value changed.
	            Singleton<SlotMachine>.Instance.slotMoneyTotalSpend = 0;
	        }
	    }
	    else if (strcode.CompareTo("201") == 0 || strcode.CompareTo("454") == 0)
	    {
	        if (message.Contains("totalcoin"))
	        {
	            totalcoin = j["totalcoin"].ToString();
	            totalcoin = Psss.removeQuotes(totalcoin);
	            gold = double.Parse(totalcoin);
	            if (gold > 0)
	            {
	                Singleton<SlotUserManager>.Instance._userData.coin = gold;
	                EventManager.QueueEvent(new SlotInfoEvent.OnSetMoney());
	            }

	            Singleton<SlotMachine>.Instance.slotMoneyTotalSpend = 0;
	        }
	    }
	    else if (strcode.CompareTo("498") == 0 || strcode.CompareTo("442") == 0)
	    {
	    }
	    else
	    {
	        sendMoneyCallBackFailed(message);
	    }
	}

	void sendMoneyCallBackFailed(string message)
	{
		Debug.LogError("sendMoneyCallBackFailed :: " + message);
	}

	/// <summary>
	/// Reverses OpenBuyDialog: the lower bar becomes interactable again, the upper bar is
	/// re-activated and the panel is hidden. purchaseServerSucessed also calls this after a "200"
	/// reply.
	/// </summary>
	public void OnClickClose() {
        Helper.SFX.ClickSound();
        EventManager.QueueEvent(new SlotEvent.OnEnableInteracableLowerBar());
        EventManager.QueueEvent(new SlotEvent.OnActiveUpperBarEvent());
        buyObj.SetActive(false);
    }
}
