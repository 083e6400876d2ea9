/*
 * Registers a new account when an OnSignUpUser event arrives. A Facebook ID selects Facebook
 * sign-up with the event's username; otherwise a guest account is created. On SUCCESS the reply is
 * parsed into SlotUserManager and OnSuccessfulAuthenticateUser is queued. ERROR and transport
 * failures show a dialog, INVALID_JSON is only logged, and no failure event is queued.
 */
using NLog;
using GALMEZA.Connect;
using GALMEZA.Connect.Content;
using GALMEZA.Connect.Event;
using GALMEZA.Connect.Result;
using GALMEZA.Dialog;
using UnityEngine;

public class SignUpManager : MonoBehaviour {

	static NLog.Logger _logger = LoggerFactory.GetLogger ("SignUpManager");
	void OnEnable(){
		EventManager.AddListener<SlotSignUpEvent.OnSignUpUser>(OnSignUpUser);
	}
	
	void OnDisable(){
		EventManager.RemoveListener<SlotSignUpEvent.OnSignUpUser>(OnSignUpUser);
	}
	
	void Start () {
	}
	
	public void OnSignUpUser( SlotSignUpEvent.OnSignUpUser tEvent ){
		
		// An empty or null Facebook ID is treated as no ID, so the guest path runs.
		if(!string.IsNullOrEmpty(tEvent._fbID)){
			ServerConnect.SignUp(new ServerConnect.SignUpInfoByFB(tEvent._username, tEvent._fbID, true, 0), string.Empty ,  Callback_Success, Callback_Failed );
		}
		else {
			      
			// The guest name is "GUEST" followed by the current local time in the default string
			// format, which depends on the device culture.
			ServerConnect.SignUp(new ServerConnect.SignUpInfoByGuest("GUEST" + System.DateTime.Now.ToString(), 1), string.Empty ,  Callback_Success, Callback_Failed );
		}
	}
	void Update () {
	
	}
	
	void Callback_Success(IResult result)
	{
		_logger.Trace("Callback_Success " + result.rawResult );
		
		if (result.connectResult == ConnectResult.SUCCESS) {
			_logger.Trace("Callback_Success --> ConnectResult.SUCCESS");
			SlotUserManager.Instance.ParseSignUpPlayerInfo(result.jsonResult);
			
			EventManager.QueueEvent( new SlotAuthenticateEvent.OnSuccessfulAuthenticateUser() );

		}
		else if (result.connectResult == ConnectResult.INVALID_JSON) {
			// Unlike the other request handlers, this case shows no dialog and queues nothing.
			_logger.Trace("Callback_Success --> ConnectResult.INVALID_JSON");
		}
		else if (result.connectResult == ConnectResult.ERROR) {
			_logger.Trace("Callback_Success --> ConnectResult.ERROR");
			   
			BasicMessageBoxInfo info = new BasicMessageBoxInfo("SERVER_ISSUE --> ", result.jsonResult["result"].str, new ButtonEntryInfo("OK", DialogResult.OK));
			BasicMessageBox.Show(info);
		}
	}
	
	void Callback_Failed(IResult result)
	{
		_logger.Trace("Callback_Failed " + result.rawResult );
		
		// Only a dialog is shown; listeners waiting for authentication receive no event on
		// failure.
		BasicMessageBoxInfo info = new BasicMessageBoxInfo("SERVER_ISSUE --> ", result.jsonResult.SafeString("result"), new ButtonEntryInfo("OK", DialogResult.OK));
		BasicMessageBox.Show(info);
	}
}
