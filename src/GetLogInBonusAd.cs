/*
 * Loads login-bonus ad data when a ConnectServerEvent with the message "GetLogInBonusAds" arrives,
 * sending the user's username code and session key through ServerConnect.GetAdsLoginBonus. A
 * SUCCESS reply is both cached as raw text on the user data and queued as a SucessfulEvent with
 * the parsed JSON. INVALID_JSON, ERROR and transport failures show a dialog and queue a
 * FailedEvent tagged "GetLogInBonusAds".
 */
using Ev;
using Ev.ServerAds;
using NLog;
using GALMEZA.Connect;
using GALMEZA.Connect.Event;
using GALMEZA.Connect.Result;
using GALMEZA.Dialog;
using UnityEngine;

public class GetLogInBonusAd : MonoBehaviour
{
	static NLog.Logger _logger = LoggerFactory.GetLogger ("GetLogInBonusAd");
	
	void OnEnable()
	{
		EventManager.AddListener < ConnectServerEvent > ( Connect_GetLogInBonusAd );
	}
	
	void OnDisable()
	{
		EventManager.RemoveListener < ConnectServerEvent > ( Connect_GetLogInBonusAd );
	}
 
	void Start () {
	}
	
	void Connect_GetLogInBonusAd( ConnectServerEvent tEvent){
		
		if(tEvent.message == "GetLogInBonusAds"){

            ServerConnect.GetAdsLoginBonus(SlotUserManager.Instance._userData.usernameCode,
				SlotUserManager.Instance._userData.sessionKey, Callback_Success , Callback_Failed);
		}
	}
 
	void Update () {
	}

	void Callback_Success(IResult result)
	{
		_logger.Trace("Callback_Success " + result.rawResult );
		
		if (result.connectResult == ConnectResult.SUCCESS) {
			_logger.Trace("Callback_Success --> ConnectResult.SUCCESS");
			
			// The raw response is stored before the event is queued, so code reading
			// logInAdsBonusJson later does not depend on having received the event.
			SlotUserManager.Instance._userData.logInAdsBonusJson = result.rawResult;
			EventManager.QueueEvent(new SucessfulEvent("GetLogInBonusAds", result.jsonResult));
		} 
		else if (result.connectResult == ConnectResult.INVALID_JSON) {
			_logger.Trace("Callback_Success --> ConnectResult.INVALID_JSON");
			// Routing INVALID_JSON here keeps one failure path: dialog first, then FailedEvent.
			Callback_Failed(result);
		}
		
		else if (result.connectResult == ConnectResult.ERROR) {
			_logger.Trace("Callback_Success --> ConnectResult.ERROR");
			   
			BasicMessageBoxInfo info = new BasicMessageBoxInfo("SERVER_ISSUE --> ", result.jsonResult["result"].str, new ButtonEntryInfo("OK", DialogResult.OK));
			BasicMessageBox.Show(info);
			EventManager.QueueEvent(new FailedEvent("GetLogInBonusAds"));
		}
	  
	}
	
	void Callback_Failed(IResult result)
	{
		 _logger.Trace("Callback_Failed " + result.rawResult );
		
		BasicMessageBoxInfo info = new BasicMessageBoxInfo("SERVER_ISSUE --> ", result.jsonResult.SafeString("result"), new ButtonEntryInfo("OK", DialogResult.OK));
		BasicMessageBox.Show(info);
		EventManager.QueueEvent(new FailedEvent("GetLogInBonusAds"));
	}

}
