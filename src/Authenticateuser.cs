/*
 * Listens for authenticate-user events while enabled and forwards each one to
 * ServerConnect.Authenticate, choosing the identity kind from whichever event field is filled. The
 * server reply comes back through one of two callbacks. On a SUCCESS result the wait dialog is
 * closed, the player info in the reply's JSON is handed to the user manager, and a success event
 * is queued for other listeners. An ERROR result or a failed call shows an OK message box built
 * from the reply's "result" string.
 */
using UnityEngine;
using NLog;
using DG.Tweening;

public class Authenticateuser : MonoBehaviour
{

    NLog.Logger _logger = LoggerFactory.GetLogger ("Authenticateuser", LogLevel.Unassigned);
    private void Start()
    {

    }

	void OnEnable()
	{
		// Subscribing in OnEnable and unsubscribing in OnDisable keeps the handler registered only
		// while this component is active, so a disabled object does not receive authenticate
		// events.
		EventManager.AddListener<SlotAuthenticateEvent.OnAuthenticateUser> (Authenticate);

	}

	void OnDisable()
	{
		EventManager.RemoveListener<SlotAuthenticateEvent.OnAuthenticateUser> (Authenticate);
	}

	private void Authenticate(SlotAuthenticateEvent.OnAuthenticateUser tEvent)
	{
		// An _fbID takes priority over a _username when both are set; if both are empty, no
		// request is sent and neither callback runs.
		if (!string.IsNullOrEmpty(tEvent._fbID))
		{			
            ServerConnect.Authenticate(new ServerConnect.AuthicateInfoByFBID(tEvent._fbID), tEvent._sessionKey, OnSucessfulAuthenticateUser, OnFailAuthenticateUser);
        }
		else if (!string.IsNullOrEmpty(tEvent._username))
        {
            _logger.Trace("Log in By username " + tEvent._username + " Session Key :: " +tEvent._sessionKey);
            ServerConnect.Authenticate(new ServerConnect.AuthicateInfoByUsername(tEvent._username), tEvent._sessionKey, OnSucessfulAuthenticateUser, OnFailAuthenticateUser);
		}

	}

    void OnSucessfulAuthenticateUser(GALMEZA.Connect.Result.IResult result)
    {
        _logger.Trace("OnSucessfulAuthenticateUser :: " + result.rawResult);
        if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.SUCCESS)
        {
            _logger.Trace("OnSucessfulAuthenticateUser SUCCESS");
            GALMEZA.Dialog.BasicWaitDialog.CloseActiveDialog();
            // Player data is parsed before the success event is queued, so listeners reading the
            // user manager already see the new values.
            Singleton<SlotUserManager>.Instance.ParseAuthenticatePlayerInfo(result.jsonResult);
			EventManager.QueueEvent (new SlotAuthenticateEvent.OnSuccessfulAuthenticateUser());

        }
        else if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.INVALID_JSON)
        {
            _logger.Trace("OnSucessfulAuthenticateUser INVALID_JSON");
        }
        else if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.ERROR)
        {
            _logger.Trace("OnSucessfulAuthenticateUser ERROR");

            GALMEZA.Dialog.ButtonEntryInfo buttonInfo = new GALMEZA.Dialog.ButtonEntryInfo("OK", GALMEZA.Dialog.DialogResult.OK);
            GALMEZA.Dialog.BasicMessageBoxInfo messageBoxInfo = new GALMEZA.Dialog.BasicMessageBoxInfo("ERROR", result.jsonResult["result"].str, buttonInfo);
            GALMEZA.Dialog.BasicMessageBox.Show(messageBoxInfo);
        }
    }

    void OnFailAuthenticateUser(GALMEZA.Connect.Result.IResult result)
    {        
        _logger.Trace("OnFailAuthenticateUser :: " + result.serverCode);
        GALMEZA.Dialog.ButtonEntryInfo buttonInfo = new GALMEZA.Dialog.ButtonEntryInfo("OK", GALMEZA.Dialog.DialogResult.OK);
        GALMEZA.Dialog.BasicMessageBoxInfo messageBoxInfo = new GALMEZA.Dialog.BasicMessageBoxInfo("SERVER_ISSUE -->", result.jsonResult["result"].str, buttonInfo);
        GALMEZA.Dialog.BasicMessageBox.Show(messageBoxInfo);
    }

    void OnClickOKAuthenticateErrorDialog()
    {
		DialogCtrl.instance.PopScreenBlocker ("OnClickOKAuthenticateErrorDialog");
    }

    void OnClickTryAgainAuthenticateErrorDialog()
    {
		DialogCtrl.instance.PopScreenBlocker ("OnClickOkAuthenticateErrorDialog");
    }
}
