/*
 * Handles bind events by showing a wait dialog and sending the username, _fbID and session key to
 * ServerConnect.BindFB. On a SUCCESS reply it searches the returned mobile_user_list for the
 * current user's usernameCode. On a match, it queues a new authenticate-user event built from the
 * stored user data, which hands control to the authenticate handler. INVALID_JSON and ERROR
 * replies go to Callback_Failed, which closes the wait dialog and shows the reply's "result" text.
 */
using UnityEngine;

using NLog;

public class BindFaceBookManager : MonoBehaviour
{
    NLog.Logger _logger = LoggerFactory.GetLogger("BindFaceBookManager", LogLevel.Unassigned);

	void OnEnable()
	{
		EventManager.AddListener<SlotBindFacebookEvent.OnBindFacebookUser> (BindFaceBook);

	}

	void OnDisable()
	{
		EventManager.RemoveListener<SlotBindFacebookEvent.OnBindFacebookUser> (BindFaceBook);
	}

	private void BindFaceBook(SlotBindFacebookEvent.OnBindFacebookUser tEvent)
	{

        // The wait dialog is shown before the _fbID check; within this class only Callback_Failed
        // closes it.
        GALMEZA.Dialog.BasicWaitDialog.Show("Please Wait ....");

        if (!string.IsNullOrEmpty(tEvent._fbID))
        {            
            ServerConnect.BindFB(tEvent._username, tEvent._fbID, tEvent._sessionKey, Callback_Success, Callback_Failed);
        }
       
	}

	private void Callback_Success(GALMEZA.Connect.Result.IResult result)
	{         
        _logger.Trace("Callback_Success :: " + result.rawResult);
        if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.SUCCESS)
        {
            Debug.Log("BindFaceBookManager :: "
                + Singleton<SlotUserManager>.Instance._userData.usernameCode);

            // Only the first entry whose username matches queues the event, because the return
            // ends the method there; with no match the method ends without an event or a dialog.
            foreach (JSONObject tInfo in result.jsonResult["mobile_user_list"].list)
            {
                Debug.Log("Find :: "
                    + Singleton<SlotUserManager>.Instance._userData.usernameCode
                    + "----" + tInfo["username"].str);
                if (tInfo["username"].str == Singleton<SlotUserManager>.Instance._userData.usernameCode)
                {
                    Debug.Log("BindFaceBookManager :: OnAuthenticateUser " +
                        Singleton<SlotUserManager>.Instance._userData.usernameCode);
                    // The arguments come from the stored user data, not from the bind reply.
                    EventManager.QueueEvent(new SlotAuthenticateEvent.OnAuthenticateUser(
                        Singleton<SlotUserManager>.Instance._userData.usernameCode,
                        string.Empty,
                        Singleton<SlotUserManager>.Instance._userData.sessionKey
                        ));
                    return;
                }

            }
        }
        else if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.INVALID_JSON)
        {
            Callback_Failed(result);
        }
        else if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.ERROR)
        {
            Callback_Failed(result);
        }
	}

	private void Callback_Failed(GALMEZA.Connect.Result.IResult result)
	{        
        _logger.Trace("Callback_Failed :: " + result.rawResult);
        GALMEZA.Dialog.BasicWaitDialog.CloseActiveDialog();
        // Closes the wait dialog opened in BindFaceBook before showing the reply's result text in
        // an OK box.
        GALMEZA.Dialog.BasicMessageBox.Show(new GALMEZA.Dialog.BasicMessageBoxInfo("SERVER_ISSUE --> ", result.jsonResult.SafeString("result"), new GALMEZA.Dialog.ButtonEntryInfo("OK", GALMEZA.Dialog.DialogResult.OK)));
    }

    private void Start()
    {

    }

    private void Update()
    {

    }
}
