/*
 * Wraps the Facebook SDK for init, login, profile data, pictures, sharing and invites. Outcomes
 * are reported through public Action fields that start as empty lambdas, so they can be invoked
 * with nothing assigned. initFacebook ends in one of two init events, depending on whether a
 * session already exists. Login requests read permissions and, on success, queries the id and
 * first name and stores them in userid, username and fbResult. It then starts a picture fetch
 * cached under userid and raises the logged-in event. The picture and app request helpers go
 * through the Graph API and ImageManager.
 */
using Facebook.Unity;
using NLog;
using System;
using System.Collections.Generic;
using UnityEngine;
using Logger = NLog.Logger;

public class FBManager : Singleton<FBManager>
{
    private static readonly Logger _logger   = LoggerFactory.GetLogger(typeof(FBManager).Name);

    public Action EventOnFBFinishInitLogedIn    = () => {};
    public Action EventOnFBFinishInitSignUp     = () => {};
    public Action EventOnFBFinishLoginFailed    = () => {};
    public Action EventOnFBFinishedLogedIn      = () => {};
    public Action EventOnFBSucessSahrePost      = () => {};

    public string     fbResult { get; private set; }
    public string     username { get; private set; }
    public string       userid { get; private set; }
    public List<object> friends{ get; private set; }

    // -- Unity functions

    protected override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    void Start()
    {

    }

    #region FACEBOOK INIT AND LOGIN/LOGOUT
    public void initFacebook() 
    {
        FB.Init(OnInitComplete, OnHideUnity);
    }

    private void OnInitComplete()
    {
        _logger.Trace("OnInitComplete() FB.IsLoggedIn=" + FB.IsLoggedIn);
        if (FB.IsLoggedIn)
        {
            EventOnFBFinishInitLogedIn();
        }
        else
        {
            EventOnFBFinishInitSignUp();
        }
    }

    private void OnHideUnity(bool isGameShown)
    {

    }

    public void LogOut() {
        FB.LogOut();
    }

    public void Login() {
        List<string> perms = new List<string> { "public_profile", "email", "user_friends" };
        // Whether the permissions were granted is judged in LoginCallback through FB.IsLoggedIn,
        // not from the result object.
        FB.LogInWithReadPermissions(perms, LoginCallback);
    }

    public bool IsLogin() {
        return FB.IsLoggedIn;
    }

    void LoginCallback(IResult result)
    {
        // On success the logged-in event waits for a second Graph call to return; on failure the
        // failure event is raised at once.
        if (FB.IsLoggedIn)
            FB.API("/me?fields=id,first_name", HttpMethod.GET, FBLogInAPICallback);
        else 
            EventOnFBFinishLoginFailed();
    }

    #endregion

    #region GETING SOCIAL DATA

    private void FBLogInAPICallback(IResult result)
    {
        if (FB.IsLoggedIn)
        {
            JSONObject json = new JSONObject(result.RawResult);

            _logger.Info("FBLogInAPICallback() result={0}", json.Print(true));

            username = json.SafeString("first_name");
            userid = json.SafeString("id");
            fbResult = json.ToString();


            // The picture request is not awaited. EventOnFBFinishedLogedIn fires right away, so
            // userid is already set but the small picture may not yet be in ImageManager.
            FB.API("/me/picture", HttpMethod.GET, ProfilePhotoCallback);
            EventOnFBFinishedLogedIn();
        }
    }

    void ProfilePhotoCallback(IGraphResult result)
    {
        // An error or a missing texture caches nothing and calls nothing.
        if (string.IsNullOrEmpty(result.Error) && result.Texture != null)
        {
            Singleton<ImageManager>.Instance.AddImage(userid, result.Texture);
        }
    }

    public void GetDisplayProfile(Action<Sprite> callback)
    {
        // The cached image is reused so the large picture is fetched only once per userid. It is
        // kept apart from the small picture the login caches under userid.
        string largeID = userid + "?type=large";
        if (Singleton<ImageManager>.Instance.IsExist(largeID))
        {
            callback(Singleton<ImageManager>.Instance.GetImage(largeID));
        }
        else
        {
            FB.API("/me/picture?type=large", HttpMethod.GET, result =>
            {
                if (string.IsNullOrEmpty(result.Error) && result.Texture != null)
                {
                    Singleton<ImageManager>.Instance.AddImage(largeID, result.Texture);
                    callback(Singleton<ImageManager>.Instance.GetImage(largeID));
                }
                else
                {
                    // On an error or a missing texture the callback still runs, with null, so
                    // callers must handle a null sprite.
                    callback(null);
                }
            });
        }
    }
    public void Feed(string contentUrl, string contentTitle, string contentDescription, string photoURL)
    {
    }

    private void ShareCallback(IShareResult result)
    {
        // Cancelled and failed shares are only logged.
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink Error: " + result.Error);
        }
        else if (!string.IsNullOrEmpty(result.PostId))
        {
            // Print post identifier of the shared content
            Debug.Log(result.PostId);
        }
        else
        {
            // Share succeeded without postID
            Debug.Log("ShareLink success!");

        }
        
        // Raised after every branch above, including cancelled and failed shares.
        EventOnFBSucessSahrePost();
    }

    #endregion


    
    #region InviteFriend Via AppRequest

    public void DeleteAllAppRequest ()
    {
        ReadAllAppRequest((json) =>
        {
            // A response without a data array deletes nothing.
            if (!json.HasField("data")) { return; }

            foreach (var item in json["data"].list)
            {
                string appRequestID = item.SafeString("id");
                if (string.IsNullOrEmpty(appRequestID)) { continue; }

                string apiPath = "/" + appRequestID;
                // Sends one DELETE per request id without waiting for the previous one to finish;
                // each result is only logged.
                FB.API(apiPath, HttpMethod.DELETE, result =>
                {
                    _logger.Trace("DeleteAllAppRequest() delete an appRequest:" + result.RawResult);
                }
                );
            }
        });
    }

    public void ReadAllAppRequest(Action<JSONObject> callback)
    {
        FB.API("/me/apprequests", HttpMethod.GET, result =>
        {
            // The raw response is parsed and passed on whether or not the call failed; with a null
            // callback it is only logged.
            JSONObject json = new JSONObject(result.RawResult);
            _logger.Trace("ReadAllAppRequest():" + json.Print(true));

            if (callback != null)
            {
                callback(json);
            }
        });
    }


    public void InviteFriends_AppRequest(string titleMsg, string inviteMsg, Action<bool, JSONObject> callback)
    {
        // Limits the picker to friends who do not use the app and to at most 100 recipients. The
        // callback gets the cancel flag and the parsed raw response, whose "to" field
        // FBFriendRewardEntry reads.
        FB.AppRequest(
            message: inviteMsg,
            filters: new[] { "app_non_users" },
            to: null,
            maxRecipients: 100,
            data: string.Empty,
            title: titleMsg,
            callback: (result) =>
            {
                if (callback != null)
                {
                    callback(result.Cancelled, new JSONObject(result.RawResult));
                }
            });
    }
    #endregion

    #region InviteFriend Via AppInvite
    public void InviteFriends_AppInvite(string appLinkID, string imgAppUrl, Action<JSONObject> callback)
    {
        // The first Uri is built from appLinkID and the second from imgAppUrl; after logging, the
        // parsed raw result is passed on.
        FB.Mobile.AppInvite(
            new Uri("https://fb.me/" + appLinkID),
            new Uri(imgAppUrl),
            (result) =>
            {
                _logger.Trace("AppInviteCallback:" + result.RawResult);
                if (callback != null)
                {
                    callback(new JSONObject(result.RawResult));
                }
            }
        );
    }

    #endregion
}
