/*
 * Sends the game's HTTP requests to one server base address and returns each response or error
 * through string callbacks. Each public request method builds a WWWFormCreator with the basic
 * fields, a JSON object serialized into "pginputdata", and a checksum over that same string, then
 * starts _Post. A few list methods call _Get instead and send no body. _Post and _Get store each
 * WWW in a 20-slot ring, and a companion coroutine disposes the slot's request after 30 seconds if
 * it is still there; the waiting coroutine reports this as "timeout". Start must run before any
 * request, because it allocates the ring and sets the debug flag sent with every form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SeverConnect : MonoBehaviour
{

    /// <summary>
    /// On success the callback receives the response body; as an error callback it receives either
    /// the WWW error text or the literal "timeout".
    /// </summary>
    public delegate void OnWWWCompleteDelegate(string text);

    public enum ServerConnectState
    {
        idle,
        authenticate,
        signup,
        facebook,
        getnewsandpromotion,
        getdailybonus,
        claimdailybonus,
        sentgift,
        getfriendlist,
        suggestfriend,
        sendgift,
        getgiftlist,
        claimgift,
        addtransactionpurchase,
        getMessagelist,
        readmessage,
        getplayerInfo,
        maxstate,
    }

    /// <summary>
    /// Every endpoint path below is appended to this base by plain string concatenation, so each
    /// path begins with a slash.
    /// </summary>
    const string _serverURL = "https://testlab.slotserver.example/slot/web";

    const string _post_authenticate = "/mobile-service/authenticate";
    const string _post_sipnup = "/mobile-service/signup";
    const string _post_facebook = "/mobile-service/bindfacebook";
    const string _post_newsandpromotion = "/mobile-service/getnewsandpromotion";
    const string _post_dailybonus = "/mobile-service/getdailybonus";
    const string _post_claimbonus = "/mobile-service/claimdailybonus";
    const string _post_getfriendlist = "/mobile-service/getfriendslist";
    const string _post_suggestfriend = "/mobile-service/suggestfriends";
    const string _post_sendgift = "/mobile-service/sendgift";
    const string _post_getgiftlist = "/mobile-service/getgiftlist";
    const string _post_claimgift = "/mobile-service/claimgift";
    const string _post_purchase = "/mobile-service/addtransactionpurchase";
    const string _post_getmessagelist = "/mobile-service/getmessagelist";
    const string _post_readmessagelist = "/mobile-service/readmessage";
    const string _post_removemessagelist = "/mobile-service/removemessage";
    const string _post_getplayerinfo = "/mobile-service/getplayerinfo";

    const string _pos_getgamebalance = "/mobile-service/getgamebalance";
    const string _pos_sendcoin = "/mobile-service/sendcoin";
    const string _post_findplayerbyfacebook = "/mobile-service/findplayerbyfacebook";

    /// <summary>
    /// This is the size of the request ring; after 20 slots have been handed out, GetFreeIndexForm
    /// reuses slot 0 whether or not its request has finished.
    /// </summary>
    private const int _MAX_WWWFORM = 20;
    /// <summary>
    /// CheckConnectionTimeOut waits this many seconds before disposing a request that still
    /// occupies its slot.
    /// </summary>
    private const float _CONNECTION_TIME_OUT = 30.0f;

    string _username = string.Empty;
    string _password = string.Empty;
    string _facebookID = string.Empty;
    [HideInInspector]
    public string _mobileToken;

    Dictionary<string, string> SystemStatusList;
    /// <summary>
    /// Because this flag is static, it stays true for every instance once any instance has run
    /// Start.
    /// </summary>
    static bool isInitialized = false;

    //about WWW form
    UnityEngine.WWW[] _listWWWForm;
    /// <summary>
    /// Holds the last slot handed out; it starts at 0, so the first request uses slot 1.
    /// </summary>
    int _indexWWWForm;
    string _allText;
    /// <summary>
    /// Start sets this to 1, and it is passed to every AddBasicRequirements and AddChecksum call.
    /// </summary>
    int _isDebug;
    int _reqCount;
    /// <summary>
    /// This start time for the elapsed-time log is static and shared, and each new request
    /// overwrites it, so a logged duration is measured from the most recently started request.
    /// </summary>
    static float _time;

    public static bool getIsInitialized() { return isInitialized; }

    // Use this for initialization
    void Start()
    {
        // The ring must exist before any request, since _Post and _Get store into this array.
        _listWWWForm = new WWW[_MAX_WWWFORM];
        isInitialized = true;
        _isDebug = 1;

        // A token already set from elsewhere is kept; only a null or empty token is replaced by
        // SystemInfo.deviceUniqueIdentifier.
        if (string.IsNullOrEmpty(_mobileToken))
            _mobileToken = SystemInfo.deviceUniqueIdentifier;
    }


    void Update()
    {
    }

    /// <summary>
    /// Get string of error status by response code (need to call after http request)
    /// </summary>
    public string GetErrorMessageByCode(string code)
    {
        // The table is built lazily on the first lookup, so no setup call is needed before this
        // method.
        if (SystemStatusList == null)
            SetSystemStatus();

        if (SystemStatusList.ContainsKey(code))
            return (SystemStatusList[code]);

        // Only "200" maps to "Ok" and "400" to "Failed"; any other code, such as "500", gets this
        // fallback text.
        return ("Code Unknow");
    }

    void SetSystemStatus()
    {
        SystemStatusList = new Dictionary<string, string>();

        SystemStatusList.Add("200", "Ok");
        SystemStatusList.Add("400", "Failed");
    }

    int GetFreeIndexForm()
    {
        // The index is incremented before it is wrapped. Starting from 0, calls return 1, 2, … 19
        // and then 0, so the 20th request reuses slot 0 and the 21st reuses slot 1.
        _indexWWWForm++;
        if (_indexWWWForm >= _MAX_WWWFORM)
            _indexWWWForm = 0;

        return (_indexWWWForm);
    }

    IEnumerator CheckConnectionTimeOut(int index)
    {
        // The timer remembers which request owns the slot now, so this older timer never disposes
        // a later request that has taken over the slot.
        WWW www = _listWWWForm[index];
        yield return new WaitForSeconds(_CONNECTION_TIME_OUT);
        // If the slot has changed, either _Post/_Get finished and cleared it or the ring wrapped
        // and a newer request is there; in both cases this timer must not act.
        if (_listWWWForm[index] != www)
            yield break;

        // Disposing and nulling the slot is the signal that the waiting _Post/_Get coroutine reads
        // as a timeout.
        _listWWWForm[index].Dispose();
        _listWWWForm[index] = null;
    }

    IEnumerator _Post(string url, WWWFormCreator form, OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        _time = Time.time;

        WWW download = new WWW(url, form.form);
        // The slot is claimed after the WWW is created, and the timer starts right after the WWW
        // is stored, so the timer captures this request.
        int myIndex = GetFreeIndexForm();
        _listWWWForm[myIndex] = download;
        StartCoroutine(CheckConnectionTimeOut(myIndex));
        yield return download;
        Debug.Log("_Post [" + url + "] finished time pass:" + (Time.time - _time));
        Debug.Log("Form :: " + form.form.data);

        // A null slot means CheckConnectionTimeOut disposed this request; the response is not
        // read, and the error callback receives "timeout".
        if (_listWWWForm[myIndex] == null)
        {
            if (callbackError_ != null)
                callbackError_("timeout");
            yield break;
        }
        // The slot is cleared only if it still holds this request, so a newer request that reused
        // the slot after a wrap keeps its entry and its timer.
        if (_listWWWForm[myIndex] == download)
            _listWWWForm[myIndex] = null;
        // An empty error string counts as success: the body text goes to callback_ and the error
        // callback is not called.
        if (string.IsNullOrEmpty(download.error))
        {
            string headerLog = string.Empty;
            foreach (KeyValuePair<string, string> dict in download.responseHeaders)
            {
                headerLog += dict.Value + "\n";

            }

            if (callback_ != null)
                callback_(download.text);

        }
        else
        {
            // On failure the response header values are joined one per line and logged, and then
            // the error callback receives download.error.
            string headerLog = string.Empty;
            foreach (KeyValuePair<string, string> dict in download.responseHeaders)
            {
                headerLog += dict.Value + "\n";

            }
            Debug.LogError("post error header as follow:" + headerLog);
            if (callbackError_ != null)
                callbackError_(download.error);
        }
        // The request is disposed here on both the success and error paths; the timeout path
        // returns earlier because the timer has already disposed it.
        download.Dispose();
    }

    /// <summary>
    /// Uses the same slot, timeout and callback flow as _Post but sends a plain GET, so no form
    /// fields or checksum are sent.
    /// </summary>
    IEnumerator _Get(string url, OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        Debug.Log("_Get is called");
        _time = Time.time;
        WWW download = new WWW(url);
        int myIndex = GetFreeIndexForm();
        _listWWWForm[myIndex] = download;
        StartCoroutine(CheckConnectionTimeOut(myIndex));
        yield return download;
        Debug.Log("_Get finished time pass:" + (Time.time - _time));
        if (_listWWWForm[myIndex] == null)
        {
            if (callbackError_ != null)
                callbackError_("timeout");
            yield break;
        }

        if (_listWWWForm[myIndex] == download)
            _listWWWForm[myIndex] = null;
        if (string.IsNullOrEmpty(download.error))
        {
            Debug.Log("get result:" + download.text);
            if (callback_ != null)
                callback_(download.text);
        }
        else
        {
            Debug.Log("get error:" + download.error);
            if (callbackError_ != null)
                callbackError_(download.error);
        }
        download.Dispose();
    }

    public void AutheticateToServer(string username, string fbData, OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {

        Debug.Log("Username :: " + username);
        WWWFormCreator form = new WWWFormCreator();
        form.AddBasicRequirements(_isDebug, _reqCount);
        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        data.AddField("username", username);
        // Unlike SignUpToServer, this method parses fbData unconditionally and nests it as a JSON
        // value under "fbdata" rather than as a string.
        JSONObject fbArr = new JSONObject(fbData);
        data.AddField("fbdata", fbArr);
        // last_updated is whatever Psss.DateTimeNowFomated returns at call time, and "result" is
        // always sent as the string "1".
        data.AddField("last_updated", Psss.DateTimeNowFomated());
        data.AddField("result", "1");
        form.AddField("pginputdata", data.ToString());
        // The checksum is computed from the same serialization of the unchanged data object that
        // was placed in pginputdata.
        form.AddChecksum(_isDebug, _reqCount, data.ToString());
        Debug.Log("AutheticateToServer --->\n" + form.json.ToString());
        // The method returns right after starting the coroutine; the result arrives later through
        // callback_ or callbackError_.
        StartCoroutine(_Post(_serverURL + _post_authenticate, form, callback_, callbackError_));
        Debug.Log("AutheticateToServer");
    }

    public void SignUpToServer(string fbdata, string suggestfrom, string forceSignUp, OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        Debug.Log("0");
        WWWFormCreator form = new WWWFormCreator();
        Debug.Log("0.1");
        form.AddBasicRequirements(_isDebug, _reqCount);
        Debug.Log("1");
        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        // A null or empty fbdata leaves out the "fbdata" key instead of parsing it, so the request
        // can be sent without Facebook data.
        if (!string.IsNullOrEmpty(fbdata))
        {
            JSONObject fbArr = new JSONObject(fbdata);
            data.AddField("fbdata", fbArr);
        }
        data.AddField("suggest_from", suggestfrom);
        data.AddField("forcesignup", forceSignUp);
        form.AddField("pginputdata", data.ToString());
        form.AddChecksum(_isDebug, _reqCount, data.ToString());
        Debug.Log("SignUpToServer --->\n" + form.json.ToString());
        StartCoroutine(_Post(_serverURL + _post_sipnup, form, callback_, callbackError_));
    }

    public void BindFacebookToServer(string fbdata, string fbID,
                                 string firstName, string url,
                                 string suggestForm, string username, OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        WWWFormCreator form = new WWWFormCreator();
        form.AddBasicRequirements(_isDebug, _reqCount);
        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        // Follows the same optional-fbdata rule as SignUpToServer: the value is parsed and nested
        // only when it is non-empty.
        if (!string.IsNullOrEmpty(fbdata))
        {
            JSONObject fbArr = new JSONObject(fbdata);
            data.AddField("fbdata", fbArr);
        }
        data.AddField("username", username);
        data.AddField("suggest_from", suggestForm);        
        form.AddField("pginputdata", data.ToString());
        form.AddChecksum(_isDebug, _reqCount, data.ToString());
        Debug.Log("BindFacebookToServer --->\n" + form.json.ToString());
        StartCoroutine(_Post(_serverURL + _post_facebook, form, callback_, callbackError_));
    }

    public void FindPlayerByFacebook(string fbdata, string fbID,
                                 string firstName, string url,
                                 string suggestForm, string username, OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        WWWFormCreator form = new WWWFormCreator();
        form.AddBasicRequirements(_isDebug, _reqCount);
        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        // Here fbdata is added as a plain string field, not parsed into a nested JSON value as in
        // BindFacebookToServer.
        data.AddField("fbdata", fbdata);
        form.AddField("pginputdata", data.ToString());
        form.AddChecksum(_isDebug, _reqCount, data.ToString());
        Debug.Log("FindPlayerByFacebook --->\n" + form.json.ToString());
        StartCoroutine(_Post(_serverURL + _post_findplayerbyfacebook, form, callback_, callbackError_));
    }

    public void SuggestFriends(JSONObject arr, OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        WWWFormCreator form = new WWWFormCreator();
        form.AddBasicRequirements(_isDebug, _reqCount);
        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        // Reads the current user through SlotUserManager.Instance, so that user data must be set
        // before calling; arr is nested as a JSON value under invitefriends_fbid_list.
        data.AddField("username", SlotUserManager.Instance._userData.usernameCode);
        data.AddField("invitefriends_fbid_list", arr);
        form.AddField("pginputdata", data.ToString());
        form.AddChecksum(_isDebug, _reqCount, data.ToString());
        StartCoroutine(_Post(_serverURL + _post_suggestfriend, form, callback_, callbackError_));
    }

    public void SendGiftToServer(string friendId, string giftID, OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        WWWFormCreator form = new WWWFormCreator();
        form.AddBasicRequirements(_isDebug, _reqCount);
        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        // Posts to the same sendgift endpoint as SentGift, but with friend_id and gift_id fields
        // instead of a username and a Facebook ID list.
        data.AddField("friend_id", friendId);
        data.AddField("gift_id", giftID);
        form.AddField("pginputdata", data.ToString());
        form.AddChecksum(_isDebug, _reqCount, data.ToString());
        Debug.Log("SendGiftToServer --->\n" + form.json.ToString());
        StartCoroutine(_Post(_serverURL + _post_sendgift, form, callback_, callbackError_));
    }

    public void ClaimGift(string transactionID, OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        WWWFormCreator form = new WWWFormCreator();
        form.AddBasicRequirements(_isDebug, _reqCount);
        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        data.AddField("transactiongift_id", transactionID);
        data.AddField("username", SlotUserManager.Instance._userData.usernameCode);
        form.AddField("pginputdata", data.ToString());
        form.AddChecksum(_isDebug, _reqCount, data.ToString());
        Debug.Log("ClaimGift :: " + form.json.ToString());
        StartCoroutine(_Post(_serverURL + _post_claimgift, form, callback_, callbackError_));
    }

    public void AddtransactionPurchaseToServer(string username, string packageName, string orderID, 
        string productID, string developerPayload, string purchaseDate, string puchaseState, string purchaseToken, int consume, string transacsionID, OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        WWWFormCreator form = new WWWFormCreator();
        form.AddBasicRequirements(_isDebug, _reqCount);
        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        data.AddField("username", SlotUserManager.Instance._userData.usernameCode);
        data.AddField("package_name", packageName);
        data.AddField("order_id", orderID);
        data.AddField("product_id", productID);
        data.AddField("developer_payload", developerPayload);
        data.AddField("purchase_datetime", purchaseDate);
        data.AddField("purchase_state", puchaseState);
        data.AddField("purchase_token", purchaseToken);
        // consume is added as a number field named "confirm", while the other purchase fields are
        // added as strings.
        data.AddField("confirm", consume);
        data.AddField("transaction_id", transacsionID);
        form.AddField("pginputdata", data.ToString());
        form.AddChecksum(_isDebug, _reqCount, data.ToString());
        Debug.Log("AddtransactionPurchaseToServer --->\n" + form.json.ToString());
        StartCoroutine(_Post(_serverURL + _post_purchase, form, callback_, callbackError_));
    }

    public void SendCoin(string username, string currentTotalCoin, string paidcoin ,string totalcoin ,string spendcoin ,string submitdatetime, 
        OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        WWWFormCreator form = new WWWFormCreator();
        form.AddBasicRequirements(_isDebug, _reqCount);
        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        // Unlike most methods here, this one takes the username from its argument rather than from
        // SlotUserManager, and it passes the coin amounts through as strings.
        data.AddField("username", username);
        data.AddField("currenttotalcoin", currentTotalCoin);
        data.AddField("paidcoin", paidcoin);
        data.AddField("totalcoin", totalcoin);
        data.AddField("spendcoin", spendcoin);
        data.AddField("submitdatetime", submitdatetime);
        form.AddField("pginputdata", data.ToString());
        form.AddChecksum(_isDebug, _reqCount, data.ToString());
        Debug.Log("SendCoin --->\n" + form.json.ToString());
        StartCoroutine(_Post(_serverURL + _pos_sendcoin, form, callback_, callbackError_));
    }

    public void ReadMessage(string messageID, OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        WWWFormCreator form = new WWWFormCreator();
        form.AddBasicRequirements(_isDebug, _reqCount);
        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        data.AddField("msg_id", messageID);
        form.AddField("pginputdata", data.ToString());
        form.AddChecksum(_isDebug, _reqCount, data.ToString());
        Debug.Log("ReadMessage --->\n" + form.json.ToString());
        StartCoroutine(_Post(_serverURL + _post_readmessagelist, form, callback_, callbackError_));
    }

    public void InAppPurchase(string itemId,string inAppShopId ,string inAppShopItemId ,string sku ,string paidFromInApp ,
        string orderId, string purchaseToken, string devPayload, string purchaseDateTime, string purchaseState, OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        WWWFormCreator form = new WWWFormCreator();
        form.AddBasicRequirements(_isDebug, _reqCount);
        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        data.AddField("item_id", itemId);
        data.AddField("in_app_shop_id", inAppShopId);
        data.AddField("in_app_shop_item_id", inAppShopItemId);
        data.AddField("sku", sku);
        data.AddField("paid_from_in_app", paidFromInApp);
        data.AddField("order_id", orderId);
        data.AddField("purchase_token", purchaseToken);
        data.AddField("devloper_payload", devPayload);
        data.AddField("purchase_date_time", purchaseDateTime);
        data.AddField("purchase_state", purchaseState);
        form.AddField("pginputdata", data.ToString());
        form.AddChecksum(_isDebug, _reqCount, data.ToString());
        Debug.Log("ReadMessage --->\n" + form.json.ToString());
        StartCoroutine(_Post(_serverURL + _post_readmessagelist, form, callback_, callbackError_));
    }

    public void InAppPurchaseConfirm(string transactionId, string confirm, OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        WWWFormCreator form = new WWWFormCreator();
        form.AddBasicRequirements(_isDebug, _reqCount);
        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        data.AddField("transaction_in_app_purchase_id", transactionId);
        data.AddField("confirm", confirm);
        form.AddField("pginputdata", data.ToString());
        form.AddChecksum(_isDebug, _reqCount, data.ToString());
        Debug.Log("ReadMessage --->\n" + form.json.ToString());
        StartCoroutine(_Post(_serverURL + _post_readmessagelist, form, callback_, callbackError_));
    }

    /// <summary>
    /// Sends no body, and the response text reaches callback_ unchanged.
    /// </summary>
    public void GetNewsAndPromotion(OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        StartCoroutine(_Get(_serverURL + _post_newsandpromotion, callback_, callbackError_));
    }

    public void SentGift(JSONObject arr, OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        WWWFormCreator form = new WWWFormCreator();
        form.AddBasicRequirements(_isDebug, _reqCount);
        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        data.AddField("username", SlotUserManager.Instance._userData.usernameCode);
        // arr is nested as a JSON value under sendgift_to_fbid, next to the current user's
        // usernameCode.
        data.AddField("sendgift_to_fbid", arr);
        form.AddField("pginputdata", data.ToString());
        form.AddChecksum(_isDebug, _reqCount, data.ToString());
        Debug.Log("Send Gift --->" + form.json.ToString());
        StartCoroutine(_Post(_serverURL + _post_sendgift, form, callback_, callbackError_));
    }

    public void ClaimDailyBonus(string transection_id, OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        WWWFormCreator form = new WWWFormCreator();
        form.AddBasicRequirements(_isDebug, _reqCount);
        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        data.AddField("username", SlotUserManager.Instance._userData.usernameCode);
        data.AddField("transactionbonus_id", transection_id);
        form.AddField("pginputdata", data.ToString());
        form.AddChecksum(_isDebug, _reqCount, data.ToString());
        Debug.Log("ClaimDailyBonus --->\n" + form.json.ToString());
        StartCoroutine(_Post(_serverURL + _post_claimbonus, form, callback_, callbackError_));
    }

    public void GetDailyBonus(OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        WWWFormCreator form = new WWWFormCreator();
        form.AddBasicRequirements(_isDebug, _reqCount);
        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        // Only the current username is sent; GetGiftList and GetPlayerInfo build the same payload
        // for their own endpoints.
        data.AddField("username", SlotUserManager.Instance._userData.usernameCode);
        form.AddField("pginputdata", data.ToString());
        form.AddChecksum(_isDebug, _reqCount, data.ToString());
        Debug.Log("GetDailyBonus --->\n" + form.json.ToString());
        StartCoroutine(_Post(_serverURL + _post_dailybonus, form, callback_, callbackError_));
    }

    public void GetGiftList(OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        WWWFormCreator form = new WWWFormCreator();
        form.AddBasicRequirements(_isDebug, _reqCount);
        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        data.AddField("username", SlotUserManager.Instance._userData.usernameCode);
        form.AddField("pginputdata", data.ToString());
        form.AddChecksum(_isDebug, _reqCount, data.ToString());
        StartCoroutine(_Post(_serverURL + _post_getgiftlist, form, callback_, callbackError_));
    }

    public void GetFriendList(OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        StartCoroutine(_Get(_serverURL + _post_getfriendlist, callback_, callbackError_));
    }

    public void GetMessageList(OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        StartCoroutine(_Get(_serverURL + _post_getmessagelist, callback_, callbackError_));
    }

    public void GetPlayerInfo(OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        WWWFormCreator form = new WWWFormCreator();

        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        data.AddField("username", SlotUserManager.Instance._userData.usernameCode);

        // pginputdata is added before the basic fields here, while the other methods add the basic
        // fields first; the checksum still covers the same serialized data.
        form.AddField("pginputdata", data.ToString());

        form.AddBasicRequirements(_isDebug, _reqCount);
        form.AddChecksum(_isDebug, _reqCount, data.ToString());
        Debug.Log("GetPlayerInfo --->\n" + form.json.ToString());
        // name is the name of the GameObject this component is attached to, logged together with
        // the form JSON.
        Debug.Log(name + "\n" + form.json.ToString());
        StartCoroutine(_Post(_serverURL + _post_getplayerinfo, form, callback_, callbackError_));
    }

    
    public void GetGameBalanceInfo(OnWWWCompleteDelegate callback_, OnWWWCompleteDelegate callbackError_)
    {
        WWWFormCreator form = new WWWFormCreator();
        form.AddBasicRequirements(_isDebug, _reqCount);
        // No pginputdata is added, so the checksum is computed over an empty string.
        form.AddChecksum(_isDebug, _reqCount, "");
        Debug.Log("GetGameBalanceInfo --->\n" + form.json.ToString());
        Debug.Log(name + "\n" + form.json.ToString());
        StartCoroutine(_Post(_serverURL + _pos_getgamebalance, form, callback_, callbackError_));
    }

}
