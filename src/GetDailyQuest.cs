/*
 * Fetches the daily quest for the current user when a ConnectServerEvent with the message
 * "GetDailyQuest" arrives. The request is sent through ServerConnect.SMGetDailyQuest using the
 * user's username code and session key. On SUCCESS the parsed JSON is queued in a SucessfulEvent
 * tagged "GetDailyQuest". INVALID_JSON and transport failures show a dialog and queue a
 * FailedEvent with the same tag, and so does ERROR, using the server's "result" text.
 */
using Ev;
using Ev.Server;
using NLog;
using GALMEZA.Connect;
using GALMEZA.Connect.Content;
using GALMEZA.Connect.Event;
using GALMEZA.Connect.Result;
using GALMEZA.Dialog;
using UnityEngine;

public class GetDailyQuest : MonoBehaviour
{
	static NLog.Logger _logger = LoggerFactory.GetLogger ("GetDailyQuest");
	
	void OnEnable()
	{
		EventManager.AddListener < ConnectServerEvent > ( Connect_GetDailyQuest );
	}
	
	void OnDisable()
	{
		EventManager.RemoveListener < ConnectServerEvent > ( Connect_GetDailyQuest );
	}

	void Start () {
	   
	}
	
	/// <summary>
	/// Only the exact message "GetDailyQuest" starts a request; any other ConnectServerEvent is
	/// ignored.
	/// </summary>
	void Connect_GetDailyQuest( ConnectServerEvent tEvent){
		
		if(tEvent.message=="GetDailyQuest"){
			ServerConnect.SMGetDailyQuest(SlotUserManager.Instance._userData.usernameCode, SlotUserManager.Instance._userData.sessionKey, Callback_Success , Callback_Failed);
		}
	}
	void Update () {
	
	}

	void Callback_Success(IResult result)
	{
		_logger.Trace("Callback_Success " + result.rawResult );
		
		// UNASSIGNED queues nothing.
		if (result.connectResult == ConnectResult.SUCCESS) {
			_logger.Trace("Callback_Success --> ConnectResult.SUCCESS");
			
			// The quest data travels only inside the event; nothing is stored on the user data
			// here.
			EventManager.QueueEvent(new SucessfulEvent("GetDailyQuest", result.jsonResult));
		} 
		else if (result.connectResult == ConnectResult.INVALID_JSON) {
			_logger.Trace("Callback_Success --> ConnectResult.INVALID_JSON");
			Callback_Failed(result);
		}
		
		else if (result.connectResult == ConnectResult.ERROR) {
			_logger.Trace("Callback_Success --> ConnectResult.ERROR");
			   
			// An ERROR result still holds parsed JSON, so the server's "result" field supplies the
			// dialog text.
			BasicMessageBoxInfo info = new BasicMessageBoxInfo("SERVER_ISSUE --> ", result.jsonResult["result"].str, new ButtonEntryInfo("OK", DialogResult.OK));
			BasicMessageBox.Show(info);
			EventManager.QueueEvent(new FailedEvent("GetDailyQuest"));
		}
	  
	}
	
	void Callback_Failed(IResult result)
	{
		 _logger.Trace("Callback_Failed " + result.rawResult );
		
		BasicMessageBoxInfo info = new BasicMessageBoxInfo("SERVER_ISSUE --> ", result.jsonResult.SafeString("result"), new ButtonEntryInfo("OK", DialogResult.OK));
		BasicMessageBox.Show(info);
		EventManager.QueueEvent(new FailedEvent("GetDailyQuest"));
	}

}
