/*
 * Reacts to connect-server events whose message is "ClaimDailyQuest" by calling
 * ServerConnect.SMClaimDailyQuest with the stored username code, the session key and the event's
 * transactionID. The outcome is reported back as a SucessfulEvent carrying the reply JSON or as a
 * FailedEvent. Both are tagged "ClaimDailyQuest", so listeners can tell this request apart from
 * others that share the same event types. Every failure path also shows an OK message box with the
 * server's result text.
 */
using UnityEngine;
using NLog;

public class ClaimDailyQuest : MonoBehaviour
{
    private static readonly NLog.Logger _logger = LoggerFactory.GetLogger("ClaimDailyQuest", LogLevel.Unassigned);

    #region "API Call"
    void OnEnable()
    {
        EventManager.AddListener<Ev.Server.ConnectServerEvent>(Connect_CalimDailyQuest);
    }

    void OnDisable()
    {
        EventManager.RemoveListener<Ev.Server.ConnectServerEvent>(Connect_CalimDailyQuest);
    }
    #endregion

    void Start()
    {

    }

    void Connect_CalimDailyQuest(Ev.Server.ConnectServerEvent tEvent)
    {
        // Every ConnectServerEvent reaches this handler; the message string filters out requests
        // meant for other components and matches the tag used on the reply events.
        if (tEvent.message == "ClaimDailyQuest")
        {
            ServerConnect.SMClaimDailyQuest(Singleton<SlotUserManager>.Instance._userData.usernameCode,
                    Singleton<SlotUserManager>.Instance._userData.sessionKey, tEvent.transactionID, Callback_Success, Callback_Failed);
        }
    }

    void Update()
    {

    }

    void Callback_Success(GALMEZA.Connect.Result.IResult result)
    {
        _logger.Trace("Callback_Success " + result.rawResult);
        if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.SUCCESS)
        {
            _logger.Trace("Callback_Success --> ConnectResult.SUCCESS");

            EventManager.QueueEvent(new Ev.Server.SucessfulEvent("ClaimDailyQuest", result.jsonResult));

        }
        else if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.INVALID_JSON)
        {
            _logger.Trace("Callback_Success --> ConnectResult.INVALID_JSON");
            // INVALID_JSON takes the same path as a failed call: a message box plus a FailedEvent.
            Callback_Failed(result);
        }
        else if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.ERROR)
        {
            _logger.Trace("Callback_Success --> ConnectResult.ERROR");

            GALMEZA.Dialog.ButtonEntryInfo buttonInfo = new GALMEZA.Dialog.ButtonEntryInfo("OK", GALMEZA.Dialog.DialogResult.OK);
            GALMEZA.Dialog.BasicMessageBoxInfo messageBoxInfo = new GALMEZA.Dialog.BasicMessageBoxInfo("SERVER_ISSUE --> ", result.jsonResult["result"].str, buttonInfo);
            GALMEZA.Dialog.BasicMessageBox.Show(messageBoxInfo);

            // Queued after the message box is shown, the same order Callback_Failed uses.
            EventManager.QueueEvent(new Ev.Server.FailedEvent("ClaimDailyQuest"));
        }
    }
    void Callback_Failed(GALMEZA.Connect.Result.IResult result)
    {
        _logger.Trace("Callback_Failed " + result.rawResult);

        GALMEZA.Dialog.ButtonEntryInfo buttonInfo = new GALMEZA.Dialog.ButtonEntryInfo("OK", GALMEZA.Dialog.DialogResult.OK);
        GALMEZA.Dialog.BasicMessageBoxInfo messageBoxInfo = new GALMEZA.Dialog.BasicMessageBoxInfo("SERVER_ISSUE --> ", result.jsonResult.SafeString("result"), buttonInfo);
        GALMEZA.Dialog.BasicMessageBox.Show(messageBoxInfo);

        EventManager.QueueEvent(new Ev.Server.FailedEvent("ClaimDailyQuest"));
    }
}
