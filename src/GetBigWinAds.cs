/*
 * Requests big-win bonus ad data when a ConnectServerEvent carrying the message
 * "GetBigWinBonusAds" arrives, using the current user's username code and session key. The server
 * reply comes back through Callback_Success or Callback_Failed. Those callbacks turn it into a
 * SucessfulEvent holding the parsed JSON, or into a dialog plus a FailedEvent. Both events are
 * tagged with the same message string, so listeners can match them to this request.
 */
using Ev;
using Ev.ServerAds;
using NLog;
using GALMEZA.Connect;
using GALMEZA.Connect.Event;
using GALMEZA.Connect.Result;
using GALMEZA.Dialog;
using UnityEngine;

public class GetBigWinAds : MonoBehaviour
{
	static NLog.Logger _logger = LoggerFactory.GetLogger ("GetBigWinAds");
	
	/// <summary>
	/// The listener is added here and removed in OnDisable, so a request is only made while this
	/// component is enabled.
	/// </summary>
	void OnEnable()
	{
		EventManager.AddListener < ConnectServerEvent > ( Connect_GetBigWinBonusAd );
	}
	
	void OnDisable()
	{
		EventManager.RemoveListener < ConnectServerEvent > ( Connect_GetBigWinBonusAd );
	}

	void Start () {
	   
	}
	
	/// <summary>
	/// Every ConnectServerEvent reaches this handler, and the message string is the only filter
	/// deciding whether a request goes out.
	/// </summary>
	void Connect_GetBigWinBonusAd( ConnectServerEvent tEvent){
		
		if(tEvent.message=="GetBigWinBonusAds"){
			ServerConnect.GetBigWinAds(SlotUserManager.Instance._userData.usernameCode, SlotUserManager.Instance._userData.sessionKey, Callback_Success , Callback_Failed);
		}
	}
	void Update () {
	
	}

	void Callback_Success(IResult result)
	{
		_logger.Trace("Callback_Success " + result.rawResult );
		
		if (result.connectResult == ConnectResult.SUCCESS) {
			_logger.Trace("Callback_Success --> ConnectResult.SUCCESS");
			EventManager.QueueEvent(new SucessfulEvent("GetBigWinBonusAds", result.jsonResult));
			
		} 
		else if (result.connectResult == ConnectResult.INVALID_JSON) {
			_logger.Trace("Callback_Success --> ConnectResult.INVALID_JSON");
			// A reply that did not parse as JSON takes the same path as a transport failure: a
			// dialog and then a FailedEvent.
			Callback_Failed(result);
		}
		
		else if (result.connectResult == ConnectResult.ERROR) {
			_logger.Trace("Callback_Success --> ConnectResult.ERROR");
			   
			BasicMessageBoxInfo info = new BasicMessageBoxInfo("SERVER_ISSUE --> ", result.jsonResult["result"].str, new ButtonEntryInfo("OK", DialogResult.OK));
			BasicMessageBox.Show(info);
			EventManager.QueueEvent(new FailedEvent("GetBigWinBonusAds"));
		}
	  
	}
	
	void Callback_Failed(IResult result)
	{
		 _logger.Trace("Callback_Failed " + result.rawResult );
		
		BasicMessageBoxInfo info = new BasicMessageBoxInfo("SERVER_ISSUE --> ", result.jsonResult.SafeString("result"), new ButtonEntryInfo("OK", DialogResult.OK));
		BasicMessageBox.Show(info);
		EventManager.QueueEvent(new FailedEvent("GetBigWinBonusAds"));
	}

}
