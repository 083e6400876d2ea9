/*
 * Wraps each server call in a static method that builds a PPConnect request and posts it. Every
 * public static method follows the same path: HandelGetServerUrl picks the base address, the
 * endpoint name is appended to it, identity and call-specific fields are attached with AddInfo,
 * AddPGInput or SetPGInput, the callbacks are set, and _Connect posts the request. _Connect adds
 * an optional debug mobile token and installs an SMResultFactory on the shared PGConnectFactory
 * singleton when none is set yet. PPConnect overrides BuildChecksum to add a checksum field built
 * from device details, session state and a fixed list of input fields. The nested SignUpInfo and
 * AuthicateInfo classes build the JSON bodies for sign-up and authentication.
 */
using System;
using Newtonsoft.Json;
using GALMEZA.Connect;
using GALMEZA.Connect.Result;
using UnityEngine;

public static class ServerConnect
{
    /// <summary>
    /// One logger shared by every method here, named after the class ("ServerConnect"), so its
    /// debug lines can be filtered under that name.
    /// </summary>
    static readonly NLog.Logger _logger = NLog.LoggerFactory.GetLogger(typeof (ServerConnect).Name);

    /// <summary>
    /// Request type used by every call in this class. Its only difference from PGConnect is the
    /// checksum override, so all requests built here carry the same checksum field.
    /// </summary>
    class PPConnect : PGConnect
    {
        /// <summary>
        /// Concatenates device values, the inherited sessionKey and requestCount, the username form
        /// field and a fixed sequence of PG input fields, then stores the result of Md5.Create over
        /// that string as the "checksum" form field.
        /// </summary>
        public override void BuildChecksum()
        {
            // The order of the Append calls below fixes the string passed to Md5.Create.
            // Reordering, adding or removing any entry changes the checksum sent, even when the
            // request data is the same.
            System.Text.StringBuilder checkSumString = new System.Text.StringBuilder();
            // Each SafeString falls back to string.Empty, so a field a request doesn't carry adds
            // nothing to the string. A sign-up body with only name and avatar_id contributes just
            // those two values, and every other lookup stays empty.
            checkSumString.Append(Application.version)
                .Append(SystemInfo.deviceModel)
                .Append(SystemInfo.operatingSystem)
                .Append(Application.systemLanguage)
                .Append(sessionKey)
                .Append(requestCount)
                .Append(pgWWWForm.GetStringFromInfo("username")) //1st field of URL field
                .Append(SystemInfo.deviceUniqueIdentifier)
                .Append(_jsonPGInput.SafeString("name", string.Empty, false))
                .Append(_jsonPGInput.SafeString("email", string.Empty, false))
                .Append(_jsonPGInput.SafeString("fb_id", string.Empty, false))
                .Append(_jsonPGInput.SafeString("user_unique_id", string.Empty, false))
                .Append(_jsonPGInput.HasField("avatar_id") ? _jsonPGInput.SafeInt("avatar_id", 1, false) + "" : "")
                .Append(_jsonPGInput.SafeString("facebook_id", string.Empty, false))
                .Append(_jsonPGInput.SafeString("email", string.Empty, false))
                .Append(_jsonPGInput.SafeString("game_campaign_id", string.Empty, false))
                .Append(_jsonPGInput.SafeString("redeem_code", string.Empty, false))
                .Append(_jsonPGInput.SafeString("voucher_code", string.Empty, false))
                .Append(_jsonPGInput.SafeString("shop_item_id", string.Empty, false))
                .Append(_jsonPGInput.SafeString("transaction_buy_item_id", string.Empty, false))
                .Append(_jsonPGInput.SafeString("in_app_shop_item_id", string.Empty, false))
                .Append(_jsonPGInput.SafeString("transaction_in_app_purchase_id", string.Empty, false))
                .Append(_jsonPGInput.SafeString("receiver_mobile_user_id", string.Empty, false))
                .Append(_jsonPGInput.SafeString("message_id", string.Empty, false))
                .Append(_jsonPGInput.SafeString("reg_id", string.Empty, false))
                .Append(_jsonPGInput.SafeString("transaction_daily_bonus_id", string.Empty, false))
                .Append(_jsonPGInput.HasField("fb_id_list") ? _jsonPGInput["fb_id_list"].ToIntArray().ToStringPretty(string.Empty, string.Empty, string.Empty) : "")
                .Append(_jsonPGInput.SafeString("transaction_friend_bonus_id", string.Empty, false));
            // Added as a form field next to the others. It is computed from what the form and
            // _jsonPGInput hold at the moment this override runs, so fields added after it are not
            // covered.
            pgWWWForm.AddField("checksum", Md5.Create(checkSumString.ToString()));
        }
    }
    #region serverURL
	
    /// <summary>
    /// Default base address. Endpoint names such as "getshop" are appended to it directly, so the
    /// trailing slash is what separates the path from the endpoint.
    /// </summary>
    static readonly string sURL = "https://server.example/slot/web/mobile-service/";

    
    /// <summary>
    /// Looks for "debug_m_token" in the caller's internal values and, if present, logs it and adds
    /// it to the PG input as "m_token". A null jsonInternalValue, or one without that key, leaves
    /// the request unchanged.
    /// </summary>
    private static void HandelDebugMobileToken(PGConnect ppConnect, JSONObject jsonInternalValue)
    {
        if (jsonInternalValue==null)
            return;
        
        if (jsonInternalValue.HasField("debug_m_token"))
        {
            var mToken = jsonInternalValue.SafeString("debug_m_token");
            _logger.Debug("using debug Mobile Token={0}",mToken);
            ppConnect.AddPGInput("m_token", mToken );
        }
    }
    
    /// <summary>
    /// Resolves the base address for a request. It returns sURL when jsonInternalValue is null or
    /// has no "url" key, and otherwise returns that key's string. The callers append the endpoint
    /// name to the result without a separator, so an override needs its own trailing slash: an
    /// override of ".../api/" produces ".../api/getshop".
    /// </summary>
    private static string HandelGetServerUrl(JSONObject jsonInternalValue)
    {
        if (jsonInternalValue==null)
            return sURL;

        if (jsonInternalValue.HasField("url") == false)
            return sURL;
        
        return jsonInternalValue.SafeString("url");
    }


    /// <summary>
    /// Common last step of every public call. It applies the debug token, optionally logs the URL
    /// and PG input, makes sure a result factory is installed, then posts. The log flag defaults to
    /// true, and every caller shown here uses that default.
    /// </summary>
    private static void _Connect(PGConnect ppConnect, JSONObject jsonInternalValue,bool log=true)
    {
        // Runs before Post, so a debug token supplied in jsonInternalValue is part of the request
        // when it is sent.
        HandelDebugMobileToken(ppConnect, jsonInternalValue);
        
        if (log)
            _logger.Debug("_Connect:{0} pgInput={1}",NLog.MsgColor.cyan,ppConnect.url,ppConnect.contentPGInput);
            
        // Installs SMResultFactory only when no factory is set yet. A factory set earlier on the
        // singleton is kept, and the check is repeated on each call because this class has no
        // separate setup step.
        if (!Singleton<PGConnectFactory>.Instance.isResultFactorySet())
        {
            Singleton<PGConnectFactory>.Instance.SetResultFactory(new SMResultFactory());
        }
        // The caller's internal values are passed on to Post together with the request.
        Singleton<PGConnectFactory>.Instance.Post(ppConnect,jsonInternalValue);
    }
    #endregion

    #region POST

    /// <summary>
    /// Posts username (lowercased) and session key to "getloginbonus". The callbacks receive the
    /// IResult that the result factory produces.
    /// </summary>
    public static void GetLoginBonus(string username, string sessionKey,
        System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "getloginbonus")
            .AddInfo("session_key", sessionKey)
            .AddInfo("username", username.ToLower())
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// Same shape as GetLoginBonus but targets "getadsloginbonus"; username is lowercased before
    /// sending.
    /// </summary>
    public static void GetAdsLoginBonus(string username, string sessionKey,
        System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "getadsloginbonus")
            .AddInfo("session_key", sessionKey)
            .AddInfo("username", username.ToLower())
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// adID goes into the PG input under "transaction_watch_ads_id", the same field name that
    /// ClaimWatchAds fills from a string and SMSendCoin fills from bigWinAdsID.
    /// </summary>
    public static void ClaimAdsLoginBonus(string username, string sessionKey, int adID,
        System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "claimadsloginbonus")
            .AddInfo("session_key", sessionKey)
            .AddPGInput("transaction_watch_ads_id", adID)
            .AddInfo("username", username.ToLower())
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// avatar_id goes into the PG input, so BuildChecksum's avatar_id entry picks it up. For avatar
    /// 7 it appends "7", and when the field is absent it appends nothing. useFbImg is sent through
    /// ToInt, matching the numeric is_use_fb_img that the sign-up classes send.
    /// </summary>
    public static void ChangeAvatar(string username, int avatar_id, bool useFbImg, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "changeavatar")
            .AddInfo("username", username.ToLower())
            .AddPGInput("avatar_id", avatar_id)
            .AddPGInput("is_use_fb_img", useFbImg.ToInt())
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// email and password go into the PG input. email is part of the checksum string, and password
    /// is not among the fields BuildChecksum reads.
    /// </summary>
    public static void BindEmail(string username, string email, string password, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "bindemail")
            .AddInfo("username", username.ToLower())
            .AddPGInput("email", email)
            .AddPGInput("password", password)
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// The Facebook id is sent as "facebook_id", which BuildChecksum reads, while the sign-up and
    /// authentication bodies use "fb_id".
    /// </summary>
    public static void BindFB(string username, string fbID, string sessionKey, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "bindfacebook")
            .AddInfo("username", username.ToLower())
            .AddInfo("session_key", sessionKey)
            .AddPGInput("facebook_id", fbID)
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// Base for the sign-up bodies. Only subclasses assign _json, so calling ToJson on a plain
    /// SignUpInfo dereferences null and throws a NullReferenceException.
    /// </summary>
    public class SignUpInfo
    {
        protected JSONObject _json;
        public SignUpInfo()
        {
        }

        /// <summary>
        /// Hands out _json.Copy() instead of _json itself, so SignUp passes the copy to SetPGInput.
        /// </summary>
        public JSONObject ToJson()
        {
            return _json.Copy();
        }
    }

    /// <summary>
    /// Email sign-up body with name, email, password and avatar_id. is_use_fb_img is always 0 here
    /// because no Facebook image is involved.
    /// </summary>
    public class SignUpInfoByEmail : SignUpInfo
    {
        public SignUpInfoByEmail(string displayName, string email, string password, int avatarID):base()
        {
            _json = new JSONObject();
            _json.AddField("name", displayName);
            _json.AddField("email", email);
            _json.AddField("password", password);
            _json.AddField("avatar_id", avatarID);
            _json.AddField("is_use_fb_img", 0);

            // reg_id and os are added only on Android and iPhone players. In the editor and on
            // other platforms the body carries neither field, so BuildChecksum's reg_id entry adds
            // nothing.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                _json.AddField("reg_id", Singleton<NotificationManager>.Instance.notificationRegId);
                
                // Inside the outer check only two platforms are possible, so the else branch is
                // the iPhone case.
                if (Application.platform == RuntimePlatform.Android)
                {
                    _json.AddField("os", "android");
                }
                else
                {
                    _json.AddField("os", "ios");
                }
            }
        }
    }
    /// <summary>
    /// Guest sign-up body: name and avatar_id only, with is_use_fb_img fixed at 0 and the same
    /// mobile-only reg_id/os rule as the email body.
    /// </summary>
    public class SignUpInfoByGuest : SignUpInfo
    {
        public SignUpInfoByGuest(string displayName, int avatarID)
        {
            _json = new JSONObject();
            _json.AddField("name", displayName);
            _json.AddField("avatar_id", avatarID);
            _json.AddField("is_use_fb_img", 0);
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                _json.AddField("reg_id", Singleton<NotificationManager>.Instance.notificationRegId);
                
                if (Application.platform == RuntimePlatform.Android)
                {
                    _json.AddField("os", "android");
                }
                else
                {
                    _json.AddField("os", "ios");
                }
            }
        }
    }
    /// <summary>
    /// Facebook sign-up body. fb_id is stored under "fb_id", which BuildChecksum reads, and
    /// is_use_fb_img comes from the bool through ToInt.
    /// </summary>
    public class SignUpInfoByFB : SignUpInfo
    {
        public SignUpInfoByFB(string displayName, string fbID, bool useFBImg, int avatarID)
        {
            _json = new JSONObject();
            _json.AddField("name", displayName);
            _json.AddField("avatar_id", avatarID);
            _json.AddField("fb_id", fbID);
            _json.AddField("is_use_fb_img", useFBImg.ToInt());
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                _json.AddField("reg_id", Singleton<NotificationManager>.Instance.notificationRegId);
                
                if (Application.platform == RuntimePlatform.Android)
                {
                    _json.AddField("os", "android");
                }
                else
                {
                    _json.AddField("os", "ios");
                }
            }
        }
    }

    /// <summary>
    /// The whole sign-up JSON becomes the PG input, and only session_key is added with AddInfo; no
    /// username is attached. A guest body with avatarID 3 therefore contributes its name, then "3",
    /// then reg_id on mobile to the checksum.
    /// </summary>
    public static void SignUp(SignUpInfo signupInfo,string sessionKey, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "signup")
            .SetPGInput(signupInfo.ToJson())
            .AddInfo("session_key", sessionKey)
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        
        _Connect(ppConnect,jsonInternalValue);
    }
  

    /// <summary>
    /// Base for the authentication bodies. As with SignUpInfo, only the subclasses assign _json,
    /// and ToJson returns a copy.
    /// </summary>
    public class AuthicateInfo
    {
        protected JSONObject _json;
        public AuthicateInfo()
        {
        }

        public JSONObject ToJson()
        {
            return _json.Copy();
        }
    }

    /// <summary>
    /// Email login body holding email and password.
    /// </summary>
    public class AuthicateInfoByEmail : AuthicateInfo
    {
        public AuthicateInfoByEmail(string email, string password)
        {
            _json = new JSONObject();
            _json.AddField("email", email);
            _json.AddField("password", password);
        }
    }
    /// <summary>
    /// Facebook login body holding "fb_id".
    /// </summary>
    public class AuthicateInfoByFBID : AuthicateInfo
    {
        public AuthicateInfoByFBID(string fbID)
        {
            _json = new JSONObject();
            _json.AddField("fb_id", fbID);
        }
    }
    /// <summary>
    /// Username login body. Authenticate reads the username back out of it rather than sending it
    /// as PG input.
    /// </summary>
    public class AuthicateInfoByUsername : AuthicateInfo
    {
        public AuthicateInfoByUsername(string userName)
        {
            _json = new JSONObject();
            _json.AddField("username", userName);
        }
    }

    /// <summary>
    /// Picks the request shape from the runtime type of authInfo. A username login sends username
    /// and session_key through AddInfo. Any other AuthicateInfo has its JSON set as the PG input,
    /// and sessionKey is not attached in that branch.
    /// </summary>
    public static void Authenticate(AuthicateInfo authInfo,string sessionKey, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect();
        
        // Matches only AuthicateInfoByUsername, so the email and Facebook bodies both go through
        // the else branch.
        if(authInfo is AuthicateInfoByUsername)
        {
            Debug.Log("AuthicateInfoByUsername :: Username :: " + authInfo.ToJson().SafeString("username"));
            ppConnect.AddBasicRequirements();
            ppConnect.SetUrl(urlString + "authenticate");
            // The username is taken as stored in the body, without the ToLower used by most other
            // calls, and each ToJson call here makes a fresh copy.
            ppConnect.AddInfo("username", authInfo.ToJson().SafeString("username"));
            ppConnect.AddInfo("session_key", sessionKey);
            ppConnect.SetSuccessCallback(callbackSuccess);
            ppConnect.SetFailedCallback(callbackFailed);
        }else{
            ppConnect.AddBasicRequirements();
            ppConnect.SetUrl(urlString + "authenticate");
            ppConnect.SetPGInput(authInfo.ToJson());
            ppConnect.SetSuccessCallback(callbackSuccess);
            ppConnect.SetFailedCallback(callbackFailed);
        }
        
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// Requests "getmobileuserinfo" with only the lowercased username and no session key.
    /// </summary>
    public static void GetMobileUserInfo(string username, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "getmobileuserinfo")
            .AddInfo("username", username.ToLower())
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// The caller's JSON array is stored as "fb_id_list". BuildChecksum converts that field with
    /// ToIntArray and formats it with ToStringPretty using empty strings, so the array should hold
    /// values ToIntArray can read.
    /// </summary>
    public static void UpdateFriendWithFB(string username, JSONObject jsonArrFBIDs, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "updatefriendwithfacebook")
            .AddInfo("username", username.ToLower())
            .AddPGInput("fb_id_list", jsonArrFBIDs)
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// The friend bonus transaction id goes in through AddInfo, the same call used here for
    /// username, while BuildChecksum looks up transaction_friend_bonus_id in _jsonPGInput.
    /// </summary>
    public static void ClaimFBFriendBonus(string username, string transactionFriendBonusId, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "claimfriendbonus")
            .AddInfo("username", username.ToLower())
            .AddInfo("transaction_friend_bonus_id", transactionFriendBonusId)
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// Requests "getfriendbonuslist" for the lowercased username.
    /// </summary>
    public static void GetFriendBonusList(string username, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "getfriendbonuslist")
            .AddInfo("username", username.ToLower())
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// The caller's pginput object becomes the request's PG input as a whole, so its keys decide
    /// which checksum entries are filled.
    /// </summary>
    public static void SyncGamePlay(string username, JSONObject pginput, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "syncgameplay")
            .AddInfo("username", username.ToLower())
            .SetPGInput(pginput)
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// game_campaign_id enters the checksum and machine_id does not. The unlock pair is
    /// conditional: unlock_item_id goes through the IfNotNullOrEmpty adder, and
    /// unlock_item_quantity is added through an adder keyed on "unlock_item_id", so the quantity
    /// depends on the id being present.
    /// </summary>
    public static void JoinGameCampaign(string username, int gameCampaignID, int machineID, string unlockItemID, int unlockItemQuantity, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "joingamecampaign")
            .AddInfo("username", username.ToLower())
            .AddPGInput("game_campaign_id", gameCampaignID)
            .AddPGInput("machine_id", machineID)
            .AddPGInput_IfNotNullOrEmpty("unlock_item_id", unlockItemID)
            .AddPGInput_IfOtherFieldExist("unlock_item_id", "unlock_item_quantity", unlockItemQuantity)
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// Requests "getmachinelist" for the lowercased username.
    /// </summary>
    public static void GetMachinelist(string username, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "getmachinelist")
            .AddInfo("username", username.ToLower())
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// Requests "getorderdetail" for the lowercased username.
    /// </summary>
    public static void GetOrderDetails(string username, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "getorderdetail")
            .AddInfo("username", username.ToLower())
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// Fetches messages from "getmessage". Read and claim actions go to ReadMessage and
    /// ClaimMessage.
    /// </summary>
    public static void ReceiveMessage(string username, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "getmessage")
            .AddInfo("username", username.ToLower())
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// message_id enters the checksum. The read time is passed through as the caller's string under
    /// "read_datetime", with no conversion here.
    /// </summary>
    public static void ReadMessage(string username, string messageId, string readDateTimeUnixTime, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "readmessage")
            .AddInfo("username", username.ToLower())
            .AddPGInput("message_id", messageId)
            .AddPGInput("read_datetime", readDateTimeUnixTime)
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// Same fields as ReadMessage, with the caller's time string sent as "claim_datetime" to
    /// "claimmessage".
    /// </summary>
    public static void ClaimMessage(string username, string messageId, string claimDateTimeUnixTime, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "claimmessage")
            .AddInfo("username", username.ToLower())
            .AddPGInput("message_id", messageId)
            .AddPGInput("claim_datetime", claimDateTimeUnixTime)
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// Requests "getshop" for the lowercased username.
    /// </summary>
    public static void GetShop(string username, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "getshop")
            .AddInfo("username", username.ToLower())
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// The session key is read from the SlotUserManager singleton's _userData rather than taken as
    /// a parameter, so that user data must be loaded before this call. All purchase details are
    /// sent as the caller's strings, and only in_app_shop_item_id among them is in the checksum
    /// list.
    /// </summary>
    public static void InAppPurchase(string username, string itemId, string inAppShopId, string inAppShopItemId, string sku, string paidFromInApp, string orderId, string purchaseToken, string devloperPayload, string purchaseDateTime, string purchaseState, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "inapppurchase")
            .SetSessionKey(Singleton<SlotUserManager>.Instance._userData.sessionKey)
            .AddInfo("username", username.ToLower())
            .AddPGInput("item_id", itemId)
            .AddPGInput("in_app_shop_id", inAppShopId)
            .AddPGInput("in_app_shop_item_id", inAppShopItemId)
            .AddPGInput("sku", sku)
            .AddPGInput("paid_from_in_app", paidFromInApp)
            .AddPGInput("order_id", orderId)
            .AddPGInput("purchase_token", purchaseToken)
            .AddPGInput("developer_payload", devloperPayload)
            .AddPGInput("purchase_datetime", purchaseDateTime)
            .AddPGInput("purchase_state", purchaseState)
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// Confirms a purchase by its transaction id, which is also a checksum field, with "confirm"
    /// fixed at 1. The session key comes from the same singleton as in InAppPurchase.
    /// </summary>
    public static void ConfirmInAppPurchase(string username, string transactionId, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "confirminapppurchase")
            .SetSessionKey(Singleton<SlotUserManager>.Instance._userData.sessionKey)
            .AddInfo("username", username.ToLower())
            .AddPGInput("transaction_in_app_purchase_id", transactionId)
            .AddPGInput("confirm", 1)
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// Asks "canwatchads" for the lowercased username.
    /// </summary>
    public static void CanWatchAds(string username, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "canwatchads")
            .AddInfo("username", username.ToLower())
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// Posts to "watchads" with only the lowercased username.
    /// </summary>
    public static void WatchAds(string username, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "watchads")
            .AddInfo("username", username.ToLower())
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// The transaction id arrives as a string under the same "transaction_watch_ads_id" field that
    /// ClaimAdsLoginBonus fills with an int.
    /// </summary>
    public static void ClaimWatchAds(string username, string transactionID, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "claimwatchads")
            .AddInfo("username", username.ToLower())
            .AddPGInput("transaction_watch_ads_id", transactionID)
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// From here on, username is sent exactly as passed, without ToLower, together with an explicit
    /// session key.
    /// </summary>
    public static void GetGameBalance(string username, string sessionKey,
        System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "getgamebalance")
            .AddInfo("username", username)
            .AddInfo("session_key", sessionKey)
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }
    
    /// <summary>
    /// Reports a coin change. The transaction time is taken from DateTime.Now at the moment of the
    /// call and converted by UTCHelper. The coin totals are passed through as the caller's strings,
    /// item_id is fixed at 1, and bigWinAdsID goes under "transaction_watch_ads_id".
    /// </summary>
    public static void SMSendCoin(string username,string sessionKey, int game_theme_id,string currentTotalCoin,string gaincoin,string totalcoin,string spendcoin, int bigWinAdsID,System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "sendcoin")
            .AddInfo("username", username)
            .AddInfo("session_key", sessionKey)
            .AddPGInput("game_theme_id", game_theme_id)
            .AddPGInput("transaction_datetime", UTCHelper.ConvertToUnixTimestamp(DateTime.Now).ToString())
            .AddPGInput("current_total_coin", currentTotalCoin)
            .AddPGInput("spend_coin",spendcoin)
            .AddPGInput("gain_coin", gaincoin)
            .AddPGInput("total_coin", totalcoin)
            .AddPGInput("item_id", 1)
            .AddPGInput("transaction_watch_ads_id",bigWinAdsID)
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }
    
    #region Slotmad_Specific_POST
    /// <summary>
    /// Requests "getdailybonus". The transaction id that SMClaimDailyBonus needs comes from this
    /// call's result.
    /// </summary>
    public static void SMDailyBonus(string username,string sessionKey, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "getdailybonus")
            .AddInfo("username", username)
            .AddInfo("session_key", sessionKey)
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// The int transaction id is sent as "transaction_daily_bonus_id", one of the fields
    /// BuildChecksum reads.
    /// </summary>
    public static void SMClaimDailyBonus(string username,string sessionKey, int transactionID, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "claimdailybonus")
            .AddPGInput("transaction_daily_bonus_id", transactionID)
            .AddInfo("username", username)
            .AddInfo("session_key", sessionKey)
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// Requests "getadsbigwin" with "transaction_coin_id" fixed at 1.
    /// </summary>
    public static void GetBigWinAds(string username, string sessionKey,System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "getadsbigwin")
            .AddInfo("username", username)
            .AddInfo("session_key", sessionKey)
            .AddPGInput("transaction_coin_id", 1)
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);

    }
    
    /// <summary>
    /// Claims a big-win ad reward through the shared "transaction_watch_ads_id" field, posted to
    /// "claimadsbigwin".
    /// </summary>
    public static void ClaimBigWinAds(string username,string sessionKey, int transactionID, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "claimadsbigwin")
            .AddPGInput("transaction_watch_ads_id", transactionID)
            .AddInfo("username", username)
            .AddInfo("session_key", sessionKey)
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }
    
    /// <summary>
    /// Requests "getdailyquest" with the username as given and the session key.
    /// </summary>
    public static void SMGetDailyQuest(string username,string sessionKey, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "getdailyquest")
            .AddInfo("username", username)
            .AddInfo("session_key", sessionKey)
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }

    /// <summary>
    /// The quest transaction id goes under "transaction_daily_quest_id", which is not among the
    /// fields BuildChecksum reads.
    /// </summary>
    public static void SMClaimDailyQuest(string username,string sessionKey, int transactionID, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null,JSONObject jsonInternalValue = null)
    {
        
        string urlString = HandelGetServerUrl(jsonInternalValue);
        var ppConnect = new PPConnect()
            .AddBasicRequirements()
            .SetUrl(urlString + "claimdailyquest")
            .AddPGInput("transaction_daily_quest_id", transactionID)
            .AddInfo("username", username)
            .AddInfo("session_key", sessionKey)
            .SetSuccessCallback(callbackSuccess)
            .SetFailedCallback(callbackFailed);
        _Connect(ppConnect,jsonInternalValue);
    }
    
    #endregion
    #endregion
}
