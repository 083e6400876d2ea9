/*
 * Runs in-app purchases through OpenIAB and reports each completed purchase to the game server.
 * Start registers one persistent instance, maps eight local SKUs to store IDs for Google Play and
 * the iOS store, and initializes billing; once billing is supported, owned coin SKUs are queried
 * and consumed. A buy request from a button, a SlotBarEvent.OnBuyProduct event or OnClick_BuyBlit
 * blocks the screen, waits half a second and starts a purchase with a hashed payload. A successful
 * purchase is consumed and sent to the server through SeverConnect, whose reply updates the user's
 * coins or opens a dialog; _itemPurchased and _transactionID carry state between these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using OnePF;

public class OpenIABCtrl : MonoBehaviour {

	/** ----------------------------------------
	 *  CLASS'S VARIABLE.
	 ---------------------------------------- */

	public static OpenIABCtrl instance{ get; private set; }

	public delegate void delegateOnSucessfulBuy();
	/// <summary>
	/// Invoked after an unlock_blit purchase succeeds and again when its consume succeeds; set by
	/// OnClick_BuyBlit and skipped while null.
	/// </summary>
	public delegateOnSucessfulBuy onFinishBuyBlit = null;

	public delegate void delegateOnBuyCoinsDialogClosed();
	/// <summary>
	/// Starts as an empty lambda that the event accessors can never remove, so
	/// OnClicked_CloseLayerBuyCoin invokes it without a null check even when nobody has subscribed.
	/// </summary>
	private delegateOnBuyCoinsDialogClosed _OnBuyCoinsDialogClosed = () => { return ;};
	public event delegateOnBuyCoinsDialogClosed eventOnBuyCoinsDialogClosed {
		add{ _OnBuyCoinsDialogClosed += value;}
		remove{ _OnBuyCoinsDialogClosed -= value;}
	}

	[SerializeField]
	private GameObject layerBuyCoin = null;

	private bool _isInitialized = false;
	
	/// <summary>
	/// Stays false until billingSupportedEvent fires after OpenIAB.init.
	/// </summary>
	public bool isInitialized{ get{ return this._isInitialized; } }

	private Inventory _inventory;
	/// <summary>
	/// Last purchase handed over by the store callbacks; SendTransactionPurchase reads it, so a
	/// retry resends this same purchase.
	/// </summary>
	private Purchase _itemPurchased;
	
	/// <summary>
	/// Filled from the server's transaction_id on a 200 reply and sent with the next transaction
	/// report; null until the first such reply.
	/// </summary>
	private string _transactionID;
	
	/// <summary>
	/// Local SKU to store product ID, built in Start; SendTransactionPurchase and the purchase
	/// coroutine index it directly, so any SKU outside the eight keys throws KeyNotFoundException.
	/// </summary>
	private Dictionary<string, string> _ListProductID;
	private string[] productID;

	/** ----------------------------------------
	 *  CLASS'S FUNCTIONS.
	 ---------------------------------------- */

	void OnEnable() {

	#region "CALLBACK for BuyingPackage."
		// Subscribe for store events
		OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		// Paired with the removals in OnDisable so a disabled controller receives no store or buy
		// callbacks.
		EventManager.AddListener<SlotBarEvent.OnBuyProduct>(OnBuyProduct);
		#endregion
		
		#region "CALLBACK for Restore Package."		
		OpenIABEventManager.restoreFailedEvent += restorePurchaseFailedEvent;
		OpenIABEventManager.restoreSucceededEvent += restorePurchaseSucceededEvent;
		#endregion

	}
	

	void OnDisable() {
     
	#region "CALLBACK for BuyingPackage."
		// Unsubscribe from store events
		OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		EventManager.RemoveListener<SlotBarEvent.OnBuyProduct>(OnBuyProduct);
		#endregion
		
		#region "CALLBACK for Restore Package."		
		OpenIABEventManager.restoreFailedEvent -= restorePurchaseFailedEvent;
		OpenIABEventManager.restoreSucceededEvent -= restorePurchaseSucceededEvent;
		#endregion
	}

	void Start()
	{
		#region "MAPPING PRODUCT ID."
		// A second controller removes only this component and returns before any mapping or init,
		// leaving the first instance in charge.
		if(instance != null){
			Destroy(this);
			return;
		}else{
			instance = this;

			// Keeps the controller, and so instance, valid across scene changes.
			DontDestroyOnLoad( this.gameObject );
		}

		if(_ListProductID == null){
			_ListProductID = new Dictionary<string, string>();
		}
		
		_ListProductID.Add("coin_1000"	, "co.jp.welmetix.funfuncasinoslot.1000coin");
		_ListProductID.Add("coin_6000"	, "co.jp.welmetix.funfuncasinoslot.6000coin");
		_ListProductID.Add("coin_15000"	, "co.jp.welmetix.funfuncasinoslot.15000coin");
		_ListProductID.Add("coin_32000"	, "co.jp.welmetix.funfuncasinoslot.32000coin");
		_ListProductID.Add("coin_80000"	, "co.jp.welmetix.funfuncasinoslot.80000coin");
		_ListProductID.Add("coin_200000", "co.jp.welmetix.funfuncasinoslot.200000coin");
		_ListProductID.Add("coin_500000", "co.jp.welmetix.funfuncasinoslot.500000coin");
		_ListProductID.Add("unlock_blit", "co.jp.welmetix.funfuncasinoslot.blit");

		// The same local names map to the same store IDs for both stores, so the rest of the class
		// works with local names only.
		OpenIAB.mapSku( "coin_1000"		, OpenIAB_Android.STORE_GOOGLE, _ListProductID["coin_1000"] );
		OpenIAB.mapSku( "coin_6000"		, OpenIAB_Android.STORE_GOOGLE, _ListProductID["coin_6000"] );
		OpenIAB.mapSku( "coin_15000"	, OpenIAB_Android.STORE_GOOGLE, _ListProductID["coin_15000"] );
		OpenIAB.mapSku( "coin_32000"	, OpenIAB_Android.STORE_GOOGLE, _ListProductID["coin_32000"] );
		OpenIAB.mapSku( "coin_80000"	, OpenIAB_Android.STORE_GOOGLE, _ListProductID["coin_80000"] );
		OpenIAB.mapSku( "coin_200000"	, OpenIAB_Android.STORE_GOOGLE, _ListProductID["coin_200000"] );
		OpenIAB.mapSku( "coin_500000"	, OpenIAB_Android.STORE_GOOGLE, _ListProductID["coin_500000"] );
		OpenIAB.mapSku( "unlock_blit"	, OpenIAB_Android.STORE_GOOGLE, _ListProductID["unlock_blit"] );
		
		OpenIAB.mapSku( "coin_1000"		, OpenIAB_iOS.STORE, _ListProductID["coin_1000"] );
		OpenIAB.mapSku( "coin_6000"		, OpenIAB_iOS.STORE, _ListProductID["coin_6000"] );
		OpenIAB.mapSku( "coin_15000"	, OpenIAB_iOS.STORE, _ListProductID["coin_15000"] );
		OpenIAB.mapSku( "coin_32000"	, OpenIAB_iOS.STORE, _ListProductID["coin_32000"] );
		OpenIAB.mapSku( "coin_80000"	, OpenIAB_iOS.STORE, _ListProductID["coin_80000"] );
		OpenIAB.mapSku( "coin_200000"	, OpenIAB_iOS.STORE, _ListProductID["coin_200000"] );
		OpenIAB.mapSku( "coin_500000"	, OpenIAB_iOS.STORE, _ListProductID["coin_500000"] );
		OpenIAB.mapSku( "unlock_blit"	, OpenIAB_iOS.STORE, _ListProductID["unlock_blit"] );

		#endregion

		#region "START BUYING PACKAGE."
		
		/*
			 The content of the public key is the one corresponding to an In-app Billing version 2 and higher application. 
			 You can find it in your Android Developer Console if you go to Services & APIs. 
		 */
		
		string key = @"YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
		
		// Inventory is not checked during init and purchase verification is skipped; store
		// discovery waits up to 10 s and inventory checks up to 20 s, and one key string is
		// registered for both stores.
		Options op = new Options();
		op.checkInventoryTimeoutMs = 20000;
		op.discoveryTimeoutMs = 10000;
		op.checkInventory = false;
		op.verifyMode = OptionsVerifyMode.VERIFY_SKIP;
		op.prefferedStoreNames = new string[] { OpenIAB_Android.STORE_GOOGLE, OpenIAB_iOS.STORE }; 
		op.availableStoreNames = new string[] { OpenIAB_Android.STORE_GOOGLE, OpenIAB_iOS.STORE };
		var key_dic = new Dictionary<string, string>();
		key_dic.Add(OpenIAB_Android.STORE_GOOGLE, key);
		key_dic.Add(OpenIAB_iOS.STORE, key);
		op.storeKeys = key_dic;
		// Prefers the store that installed the app, then the best match among the two listed.
		op.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
		// The outcome arrives asynchronously as billingSupportedEvent or billingNotSupportedEvent.
		OpenIAB.init (op);

		GameObject _obj = GameObject.Find( "SlotMachineInstance" );
		
		#endregion
	}
	
	// ================================= CALLBACK FOR BUYING GOLD	=================================
	
	void billingSupportedEvent () {

		_isInitialized = true;
		// Queries the seven coin SKUs but not unlock_blit; the result goes to
		// queryInventorySucceededEvent, which consumes every purchase found.
		OpenIAB.queryInventory( new string[]{ "coin_1000", "coin_6000", "coin_15000", "coin_32000", "coin_80000", "coin_200000", "coin_500000" });
		
	}
	
	void billingNotSupportedEvent (string error) {}
	void queryInventorySucceededEvent (Inventory inventory) {

		// An empty purchase list skips the loop and nothing is consumed.
		List<Purchase> _l_Puchase = inventory.GetAllPurchases();

		for ( var i=0;i<_l_Puchase.Count;++i ){
			if( inventory != null ){
				OpenIAB.consumeProduct( _l_Puchase[i] );
			}
		}

	}
	void queryInventoryFailedEvent (string error) {}
	
	void purchaseSucceededEvent (Purchase purchase) {
		
		Debug.Log("OpenIABCtrl :: purchaseSucceededEvent SKU: "+purchase.Sku) ;

		// Stored before consuming so SendTransactionPurchase, and any later retry, reports this
		// purchase.
		_itemPurchased = purchase;

		OpenIAB.consumeProduct( purchase );
		OnPurchaseSucess(purchase);
	}

	private void OnPurchaseSucess( Purchase purchase ){

		SendTransactionPurchase();

		// unlock_blit hands control to the caller's callback; any other SKU is consumed again only
		// when _inventory lists it.
		if(purchase.Sku.CompareTo("unlock_blit") == 0){
			if( onFinishBuyBlit != null ){
				onFinishBuyBlit();
			}
		}else{
			if( _inventory != null && _inventory.HasPurchase( purchase.Sku ) ){
				OpenIAB.consumeProduct( purchase );
			}
		}
	}

	private void SendTransactionPurchase(){
		if( _itemPurchased != null ) {
			string _email = string.Empty ;

			string _payload = _itemPurchased.DeveloperPayload ;

			// Reports the store product ID rather than the local SKU, with quantity 1 and the
			// _transactionID from the previous 200 reply.
			string _some_productID = _ListProductID[_itemPurchased.Sku];
			GameObject.FindObjectOfType<SeverConnect>().AddtransactionPurchaseToServer( Singleton<SlotUserManager>.Instance._userData.usernameCode, _itemPurchased.PackageName, _itemPurchased.OrderId,
				_some_productID, _payload, _itemPurchased.PurchaseTime.ToString(), _itemPurchased.PurchaseState.ToString(), _itemPurchased.Token, 1, _transactionID, purchaseServerSucessed, purchaseServerFailed );
		}
	}
	
	void purchaseFailedEvent (int errorCode, string errorMessage) {
		
		Debug.Log("purchaseFailedEvent: " + errorMessage);
		
		// Lifts the blocker pushed in CheckForServer_CanPurchase, since no server call follows a
		// failed purchase.
		PleaseWaitCtrl.instance.PopScreenBlocker ("purchaseServerSucessed");

		DialogCtrl.instance.PushDialogOK( "purchaseFailedEvent: " + errorMessage, "OK", this.gameObject, "OnPurchaseFailClikOkDialog");
	}
	

	void consumePurchaseSucceededEvent (Purchase purchase) {
		

		// Only unlock_blit is reported from here; coin purchases are reported from
		// purchaseSucceededEvent.
		if(purchase.Sku.CompareTo("unlock_blit") == 0){

			_itemPurchased = purchase;

			SendTransactionPurchase();

			if(onFinishBuyBlit != null){
				onFinishBuyBlit();
			}


		}
	}
	void consumePurchaseFailedEvent (string error) {}

	void restorePurchaseSucceededEvent () {
		
		Debug.LogError ("Restore Purchase Success");
		
		// Queries with no SKU list; the result goes through queryInventorySucceededEvent, which
		// consumes every owned purchase.
		OpenIAB.queryInventory();
		
	}
	
	void restorePurchaseFailedEvent (string error) {
		
		Debug.LogError ("Restore Purchase Failed");
	}
	
	
	void purchaseServerSucessed(string message){
		
		Debug.Log("purchaseServerSucessed :: "+message);
		
		JSONObject json = new JSONObject(message);
		string code = json["code"].ToString().removeQuotes ();
		
		// Popped before branching, so every reply code ends the wait screen.
		PleaseWaitCtrl.instance.PopScreenBlocker ("purchaseServerSucessed");
		
		if( code.CompareTo ( "200" ) == 0 ){
			
			_transactionID = json ["transaction_id"].ToString().removeQuotes ();

			// The server's coin value replaces the local balance rather than adding to it;
			// double.Parse throws if the field is not numeric.
			double money = double.Parse (json ["coin"].ToString().removeQuotes ());

			Singleton<SlotUserManager>.Instance._userData.coin = money;

			EventManager.QueueEvent ( new SlotInfoEvent.OnSetMoney() );
		}else if( code.CompareTo ( "498" ) == 0 || code.CompareTo ( "442" ) == 0 ){

			// Codes 498 and 442 both lead here, and OK runs OnClickOKLogOutFB.
			DialogCtrl.instance.PushDialogOK(
				"You're linked facebook with other device.\nPlease use different account.",
				"OK",
				this.gameObject,
				"OnClickOKLogOutFB"
			);

		}else{
			
			// Any other code becomes dialog text through SlotMachine.ConvertErrorCodeToWord.
			string _error = Singleton<SlotMachine>.Instance.ConvertErrorCodeToWord (code);

			DialogCtrl.instance.PushDialogOK( _error, "OK", this.gameObject, "OnPurchaseFailClikOkDialog");
		}
	}

	/// <summary>
	/// Ends both the Facebook and the user session, then returns to PreScene.
	/// </summary>
	void OnClickOKLogOutFB(){
		Singleton<FBManager>.Instance.LogOut();
		Singleton<SlotUserManager>.Instance.LogOutActive();
		Application.LoadLevel ("PreScene");
	}
	
	void purchaseServerFailed(string message){
		
		Debug.LogError("purchaseServerFailed: " + message);
		
		PleaseWaitCtrl.instance.PopScreenBlocker ("purchaseServerFailed");
		
		// RETRY runs OnPurchaseFailClikRetryDialog, which resends the same stored purchase.
		DialogCtrl.instance.PushDialogOK(
			"This purchase doesn't send to server.\nPlease try again." ,
			"RETRY",
			this.gameObject,
			"OnPurchaseFailClikRetryDialog"
			);
		
	}
	
	void OnPurchaseFailClikRetryDialog(){
		
		DialogCtrl.instance.PopScreenBlocker (string.Empty);

		// Resends _itemPurchased unchanged; while it is null nothing is sent.
		SendTransactionPurchase();
		
	}
	
	void OnPurchaseFailClikOkDialog(){
		
		DialogCtrl.instance.PopScreenBlocker (string.Empty);
		
	}

	public void OpenLayerBuyCoin(){
	}
	
	/// <summary>
	/// Hides the buy layer, then notifies every eventOnBuyCoinsDialogClosed subscriber.
	/// </summary>
	void OnClicked_CloseLayerBuyCoin(){ layerBuyCoin.SetActive(false); _OnBuyCoinsDialogClosed ();}

	void OnClick_BuyCoin_0(){ CheckForServer_CanPurchase( "coin_1000" ); }
	void OnClick_BuyCoin_1(){ CheckForServer_CanPurchase( "coin_6000" ); }
	void OnClick_BuyCoin_2(){ CheckForServer_CanPurchase( "coin_15000" ); }
	void OnClick_BuyCoin_3(){ CheckForServer_CanPurchase( "coin_32000" ); }
	void OnClick_BuyCoin_4(){ CheckForServer_CanPurchase( "coin_80000" ); }
	void OnClick_BuyCoin_5(){ CheckForServer_CanPurchase( "coin_200000" ); }
	void OnClick_BuyCoin_6(){ CheckForServer_CanPurchase( "coin_500000" ); }
	/// <summary>
	/// Event-driven purchases pass the SKU straight through, so it must be one of the keys in
	/// _ListProductID.
	/// </summary>
	void OnBuyProduct( SlotBarEvent.OnBuyProduct tEvent ){ CheckForServer_CanPurchase( tEvent.sku ); }

	public void OnClick_BuyBlit( delegateOnSucessfulBuy _buyBlitCallback ){

		// Replaces any earlier callback, so only the latest caller is notified.
		onFinishBuyBlit = _buyBlitCallback;
		CheckForServer_CanPurchase( "unlock_blit" );
	}

	public void OnClick_ComsumeProduct(){
		// Results go to restorePurchaseSucceededEvent, which re-queries and consumes the
		// inventory.
		OpenIAB.restoreTransactions();
	}

	void CheckForServer_CanPurchase( string productID ){

		layerBuyCoin.SetActive(false); 

		// Popped later by purchaseFailedEvent or by either server reply callback.
		PleaseWaitCtrl.instance.PushScreenBlocker ();

		StartCoroutine( WaitForServer_CanPurchase( productID ) );
	}

	IEnumerator WaitForServer_CanPurchase( string productID ) {
		// Half-second delay between showing the blocker and opening the store purchase.
		yield return new WaitForSeconds (0.5f); 

		var productIDName = _ListProductID[productID];

		// For coin_1000 and user code u1, u1, the mapped store ID and Psss.DateTimeNowFomated()
		// are joined in that order, then passed through Psss.Md5Sum.
		string _payload = Singleton<SlotUserManager>.Instance._userData.usernameCode 
			+ productIDName + Psss.DateTimeNowFomated();

		_payload = Psss.Md5Sum( _payload );

		// Purchases by local SKU; OpenIAB resolves the store ID from the mappings made in Start.
		OpenIAB.purchaseProduct( productID , _payload);
	}

}
