/*
 * Runs the startup scene's login flow. It checks connectivity, starts Facebook initialisation, and
 * reacts to Facebook and server events subscribed in OnEnable. An existing login runs a fixed
 * chain of requests: game balance, then daily bonus, then login bonus, and it ends by loading the
 * LoginBonus scene, or MainMenu if the bonus fails. Without a login it shows the Facebook layer,
 * with Play for a known game user or Later for a new one. The buttons then queue authenticate or
 * sign-up events.
 */
using System;
using UnityEngine;
using NLog;
using GALMEZA.Audio;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class PreSceneCtrl : MonoBehaviour
{
	[SerializeField] GameObject layerConnectFacebook;

	[SerializeField] GameObject _LoadingObj;
	[SerializeField] GameObject _facebookBtn;
	[SerializeField] GameObject _laterBtn;
	[SerializeField] GameObject _playBtn;
	private bool isLogedIn;
	private string uniqueID;



	void Start () 
	{
		// Both start hidden; the Facebook init callbacks decide which layer and buttons to show.
		_facebookBtn.SetActive(false);
		_laterBtn.SetActive(false);

		// Facebook is initialised here when the check passes; OnInternetUnReachable, passed as the
		// callback, also calls initFacebook.
		if(NetworkConnReqCtrl.instance.CheckInternetReachability(OnInternetUnReachable))
		{
			Singleton<FBManager>.Instance.initFacebook();
		}

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

	}
	void OnEnable()
	{
		// Every subscription here has a matching removal in OnDisable; adding a handler in one
		// without the other leaves a stale or duplicate handler.
		Singleton<FBManager>.Instance.EventOnFBFinishInitLogedIn += OnFinishInitLogedInFacebook;
		Singleton<FBManager>.Instance.EventOnFBFinishInitSignUp += OnFinishInitSignUpFacebook;
		Singleton<FBManager>.Instance.EventOnFBFinishLoginFailed += OnFailedLogedIn;
		Singleton<FBManager>.Instance.EventOnFBFinishedLogedIn += OnSuccessLogedIn;

		Singleton<SlotUserManager>.Instance.EventOnFinishSaveAuthInfo += OnFinishSaveAuthenInfo;

		EventManager.AddListener<SlotGameBalanceEvent.OnSuccessfulGetGameBalance>(OnFinisGetGameBalance);
		EventManager.AddListener<SlotDailyBonusEvent.OnSucessfullDailyBonus>(OnFinisGetDailyBonus);
		EventManager.AddListener<SlotLogInBonusEvent.OnSucessLogInBonus>(OnGetLogInBonus);

		EventManager.AddListener<SlotLogInBonusEvent.OnFailLogInBonus>(OnFailLogInBonus);
	}

	void OnDisable()
	{
		Singleton<FBManager>.Instance.EventOnFBFinishInitLogedIn -= OnFinishInitLogedInFacebook;
		Singleton<FBManager>.Instance.EventOnFBFinishInitSignUp -= OnFinishInitSignUpFacebook;
		Singleton<FBManager>.Instance.EventOnFBFinishLoginFailed -= OnFailedLogedIn;
		Singleton<FBManager>.Instance.EventOnFBFinishedLogedIn -= OnSuccessLogedIn;

		Singleton<SlotUserManager>.Instance.EventOnFinishSaveAuthInfo -= OnFinishSaveAuthenInfo;

		EventManager.RemoveListener<SlotGameBalanceEvent.OnSuccessfulGetGameBalance>(OnFinisGetGameBalance);
		EventManager.RemoveListener<SlotDailyBonusEvent.OnSucessfullDailyBonus>(OnFinisGetDailyBonus);
		EventManager.RemoveListener<SlotLogInBonusEvent.OnSucessLogInBonus>(OnGetLogInBonus);
		EventManager.RemoveListener<SlotLogInBonusEvent.OnFailLogInBonus>(OnFailLogInBonus);

	}


	void OnGetLogInBonus(SlotLogInBonusEvent.OnSucessLogInBonus tEvent)
	{
		// Both outcomes stop the theme loop before loading, because the music is started looping
		// on startup.
		LoadLogInBonus();
		_logger.Trace("OnGetLogInBonus");
	}

	void OnFailLogInBonus(SlotLogInBonusEvent.OnFailLogInBonus tEvent)
	{
		LoadMainMenu();
	}

	#region Auto Login with facebook 


	void OnFinishInitLogedInFacebook()
	{
		_logger.Trace("OnFinishInitLogedInFacebook :: LOGED IN FB");

		// Balance is requested only when a game user is already logged in, using the stored
		// usernameCode and sessionKey; otherwise this callback does nothing.
		if (Singleton<SlotUserManager>.Instance._isUserLogedIn)
		{
			Debug.Log("q");
			EventManager.QueueEvent(new SlotGameBalanceEvent.OnGetGameBalance(Singleton<SlotUserManager>.Instance._userData.usernameCode, Singleton<SlotUserManager>.Instance._userData.sessionKey));
		}
	}

	void OnFinishSaveAuthenInfo()
	{
		Debug.Log("q --> " + Singleton<SlotUserManager>.Instance._userData.usernameCode);
		// Saving auth info starts the same balance request, so every successful sign-in enters the
		// one request chain.
		EventManager.QueueEvent(new SlotGameBalanceEvent.OnGetGameBalance(Singleton<SlotUserManager>.Instance._userData.usernameCode, Singleton<SlotUserManager>.Instance._userData.sessionKey));
	}

	void OnFinisGetGameBalance(SlotGameBalanceEvent.OnSuccessfulGetGameBalance tEvent)
	{
		// Each step queues the next only on success; a failed balance or daily bonus stops the
		// chain here.
		EventManager.QueueEvent(new SlotDailyBonusEvent.OnGetDailyBonus(Singleton<SlotUserManager>.Instance._userData.usernameCode, Singleton<SlotUserManager>.Instance._userData.sessionKey));
	}

	void OnFinisGetDailyBonus(SlotDailyBonusEvent.OnSucessfullDailyBonus tEvent)
	{
		EventManager.QueueEvent(new SlotLogInBonusEvent.OnConnectLogInBonus());
	}


	void OnFinishInitSignUpFacebook()
	{
		_logger.Trace("OnFinishInitSignUpFacebook :: NOT LOG IN FB");

		// A known game user is offered Play plus Facebook; a new user is offered Later plus
		// Facebook.
		if (Singleton<SlotUserManager>.Instance._isUserLogedIn)
		{
			_logger.Trace("OnFinishInitSignUpFacebook :: PushLayerPlayAndFB");
			PushLayerPlayAndFB();
		}
		else
		{
			_logger.Trace("OnFinishInitSignUpFacebook :: PushLayerLaterAndFB");
			PushLayerLaterAndFB();
		}
	}

	void OnFailedLogedIn()
	{
		// Reachability is checked with no callback, so a failure offline shows no layer.
		if(NetworkConnReqCtrl.instance.CheckInternetReachability(null))
		{
			if (Singleton<SlotUserManager>.Instance._isUserLogedIn)
			{
				_logger.Trace("OnFinishInitSignUpFacebook :: PushLayerPlayAndFB");
				PushLayerPlayAndFB();

			}
			else
			{
				_logger.Trace("OnFinishInitSignUpFacebook :: PushLayerLaterAndFB");
				PushLayerLaterAndFB();
			}

		}
	}


	void OnSuccessLogedIn()
	{
		if(NetworkConnReqCtrl.instance.CheckInternetReachability(null))
		{
			if (Singleton<SlotUserManager>.Instance._isUserLogedIn)
			{
				// An existing game user gets the Facebook id bound to their account; otherwise a
				// new account is signed up with the Facebook name and id and an empty third
				// argument.
				EventManager.QueueEvent(new SlotBindFacebookEvent.OnBindFacebookUser(Singleton<SlotUserManager>.Instance._userData.usernameCode, Singleton<FBManager>.Instance.userid, Singleton<SlotUserManager>.Instance._userData.sessionKey ));
			}else
			{
				EventManager.QueueEvent(new SlotSignUpEvent.OnSignUpUser(Singleton<FBManager>.Instance.username, Singleton<FBManager>.Instance.userid, string.Empty));
			}

			_logger.Trace("OnSuccessLogedIn", MsgColor.yellow);
		}
	}

	void OnInternetUnReachable()
	{
		Singleton<FBManager>.Instance.initFacebook();

	}

	void LoadMainMenu()
	{
		AudioManager.Instance.StopSound("Sound/main_theme_loop");
		Loading.Load("MainMenu");
	}

	void LoadLogInBonus()
	{
		_logger.Trace("LoadLogInBonus");
		AudioManager.Instance.StopSound("Sound/main_theme_loop");
		Loading.Load("LoginBonus");
	}

	#endregion

	#region UI Events

	public void OnClicked_ConnectToFacebook()
	{
		// All three buttons do nothing while offline; online they show the loading overlay until a
		// later event hides it or changes scene.
		if(NetworkConnReqCtrl.instance.CheckInternetReachability(null))
		{
			Helper.SFX.ClickSound();
			_LoadingObj.SetActive(true);
			_logger.Trace("OnClicked_ConnectToFacebook");
			Singleton<FBManager>.Instance.Login();
		}

	}


	public void OnClickedLater_PopLayerFacebook()
	{
		if(NetworkConnReqCtrl.instance.CheckInternetReachability(null))
		{
			Helper.SFX.ClickSound();
			_LoadingObj.SetActive(true);
			PopLayerFacebook();
			_logger.Trace("Clicked Later ");
			// Later signs up with empty strings for every argument.
			EventManager.QueueEvent(new SlotSignUpEvent.OnSignUpUser(string.Empty, string.Empty, string.Empty));
		}
	}


	public void OnClickedPlay_PopLayerFacebook()
	{
		if(NetworkConnReqCtrl.instance.CheckInternetReachability(null))
		{
			_logger.Trace("Clicked Play ");
			Helper.SFX.ClickSound();
			_LoadingObj.SetActive(true);
			// Play authenticates with the stored usernameCode and sessionKey and an empty second
			// argument.
			EventManager.QueueEvent(new SlotAuthenticateEvent.OnAuthenticateUser(Singleton<SlotUserManager>.Instance._userData.usernameCode, string.Empty, Singleton<SlotUserManager>.Instance._userData.sessionKey));
			PopLayerFacebook();
		}
	}

	void PopLayerFacebook()
	{
		layerConnectFacebook.SetActive(false);
	}

	void PushLayerLaterAndFB()
	{
		_facebookBtn.SetActive(true);
		_laterBtn.SetActive(true);
		_playBtn.SetActive(false);

		layerConnectFacebook.SetActive(true);
		// Both layer variants hide the loading overlay so the buttons can be used.
		_LoadingObj.SetActive(false);
	}

	void PushLayerPlayAndFB()
	{
		_facebookBtn.SetActive(true);
		_laterBtn.SetActive(false);
		_playBtn.SetActive(true);

		layerConnectFacebook.SetActive(true);
		_LoadingObj.SetActive(false);
	}

	#endregion


	#region WebLogin Events

	void LoginCallback()
	{
		// Each web login callback first pops the screen blocker; with no blocker the pop only logs
		// a warning.
		PleaseWaitCtrl.instance.PopScreenBlocker(string.Empty);
		PopLayerFacebook();

		// Success here re-enters the balance, daily bonus and login bonus chain.
		EventManager.QueueEvent(new SlotGameBalanceEvent.OnGetGameBalance(Singleton<SlotUserManager>.Instance._userData.usernameCode, Singleton<SlotUserManager>.Instance._userData.sessionKey));
	}

	void LoginWithAuthenticateCallback(string result)
	{
		// result is the result from authenticate success. We might not be use it for anything tho.
		PleaseWaitCtrl.instance.PopScreenBlocker(string.Empty);
		PopLayerFacebook();
		_LoadingObj.SetActive(true);
	}

	void LoginWithSignUpCallback(string result)
	{

		PleaseWaitCtrl.instance.PopScreenBlocker(string.Empty);
		Debug.LogError("LoginWithSignUpCallback ::" + result);
		PopLayerFacebook();

	}

	void LoginFailedCallback()
	{
		PleaseWaitCtrl.instance.PopScreenBlocker(string.Empty);

		// Hiding the overlay without closing the layer leaves the buttons available to try again.
		_LoadingObj.SetActive(false);
	}

	#endregion


	/// <summary>
	/// Static, so the Trace calls in every instance share this one named logger.
	/// </summary>
	private static readonly NLog.Logger _logger = LoggerFactory.GetLogger("PreSceneCtrl", LogLevel.Unassigned);
}
