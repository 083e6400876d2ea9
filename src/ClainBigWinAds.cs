/*
 * Handles ad-server connect events tagged "ClaimBigWinBonusAds" by calling
 * ServerConnect.ClaimBigWinAds with the stored username code, the session key and the event's
 * adID. Unlike the login-bonus ad claim, it changes no local state on success and only queues a
 * SucessfulEvent holding the reply JSON. INVALID_JSON, ERROR and failed calls show an OK message
 * box with the server's result text and queue a FailedEvent with the same tag.
 */
using UnityEngine;
using NLog;

public class ClainBigWinAds : MonoBehaviour
{
    private static readonly NLog.Logger _logger = LoggerFactory.GetLogger("ClainBigWinAds", LogLevel.Unassigned);

    #region "API Call"
    void OnEnable()
    {
        EventManager.AddListener<Ev.ServerAds.ConnectServerEvent>(Connect_ClaimBigWinBonusAd);
    }

    void OnDisable()
    {
        EventManager.RemoveListener<Ev.ServerAds.ConnectServerEvent>(Connect_ClaimBigWinBonusAd);
    }
    #endregion

    void Start()
    {

    }

    void Connect_ClaimBigWinBonusAd(Ev.ServerAds.ConnectServerEvent tEvent)
    {
        // This handler shares the ServerAds event type with the login-bonus ad claim; this string
        // keeps each handler to its own requests, so a mismatch here means the request is never
        // sent.
        if (tEvent.message == "ClaimBigWinBonusAds")
        {
            ServerConnect.ClaimBigWinAds(Singleton<SlotUserManager>.Instance._userData.usernameCode,
                    Singleton<SlotUserManager>.Instance._userData.sessionKey, tEvent.adID, Callback_Success, Callback_Failed);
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

            EventManager.QueueEvent(new Ev.ServerAds.SucessfulEvent("ClaimBigWinBonusAds", result.jsonResult));
        }
        else if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.INVALID_JSON)
        {
            _logger.Trace("Callback_Success --> ConnectResult.INVALID_JSON");
            // Delegated so that INVALID_JSON and a failed call show the same box and queue the
            // same FailedEvent.
            Callback_Failed(result);
        }
        else if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.ERROR)
        {
            _logger.Trace("Callback_Success --> ConnectResult.ERROR");
            GALMEZA.Dialog.ButtonEntryInfo buttonInfo = new GALMEZA.Dialog.ButtonEntryInfo("OK", GALMEZA.Dialog.DialogResult.OK);
            GALMEZA.Dialog.BasicMessageBoxInfo messageBoxInfo = new GALMEZA.Dialog.BasicMessageBoxInfo("SERVER_ISSUE --> ", result.jsonResult["result"].str, buttonInfo);
            GALMEZA.Dialog.BasicMessageBox.Show(messageBoxInfo);
            EventManager.QueueEvent(new Ev.ServerAds.FailedEvent("ClaimBigWinBonusAds"));
        }
    }
    void Callback_Failed(GALMEZA.Connect.Result.IResult result)
    {
        _logger.Trace("Callback_Failed " + result.rawResult);

        GALMEZA.Dialog.ButtonEntryInfo buttonInfo = new GALMEZA.Dialog.ButtonEntryInfo("OK", GALMEZA.Dialog.DialogResult.OK);
        GALMEZA.Dialog.BasicMessageBoxInfo messageBoxInfo = new GALMEZA.Dialog.BasicMessageBoxInfo("SERVER_ISSUE --> ", result.jsonResult.SafeString("result"), buttonInfo);
        GALMEZA.Dialog.BasicMessageBox.Show(messageBoxInfo);

        EventManager.QueueEvent(new Ev.ServerAds.FailedEvent("ClaimBigWinBonusAds"));
    }
}
