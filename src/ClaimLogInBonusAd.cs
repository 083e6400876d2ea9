/*
 * Handles ad-server connect events tagged "ClaimLogInBonusAds" by sending the stored username
 * code, the session key and the event's adID to ServerConnect.ClaimAdsLoginBonus. A SUCCESS reply
 * records a login boost of 2 and the current UTC time in the user data, sets isCheckBoostBonus on
 * the CheckBoostLogInBonus singleton, and queues a SucessfulEvent with the reply JSON.
 * INVALID_JSON, ERROR and failed calls show an OK message box and queue a FailedEvent under the
 * same tag.
 */
using UnityEngine;
using NLog;
using System;

public class ClaimLogInBonusAd : MonoBehaviour
{
    private static readonly NLog.Logger _logger = LoggerFactory.GetLogger("ClaimLogInBonusAd", LogLevel.Unassigned);

    #region "API Call"
    void OnEnable()
    {
        EventManager.AddListener<Ev.ServerAds.ConnectServerEvent>(Connect_ClaimLogInBonusAd);
    }

    void OnDisable()
    {
        EventManager.RemoveListener<Ev.ServerAds.ConnectServerEvent>(Connect_ClaimLogInBonusAd);
    }
    #endregion

    void Start()
    {

    }

    void Connect_ClaimLogInBonusAd(Ev.ServerAds.ConnectServerEvent tEvent)
    {
        // Traced before the message filter, so every ad-server event is logged here, including
        // those meant for other handlers such as the big-win ad claim.
        _logger.Trace("Connect_ClaimLogInBonusAd :: " + tEvent.adID);
        if (tEvent.message == "ClaimLogInBonusAds")
        {
            ServerConnect.ClaimAdsLoginBonus(Singleton<SlotUserManager>.Instance._userData.usernameCode,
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

            // User data is updated and the flag is set before the success event is queued, so any
            // listener reacting to that event sees the boost already in place.
            Singleton<SlotUserManager>.Instance._userData.boostBonusLogInAds = 2;
            // UtcNow is used rather than local time, so the stamp does not depend on the device's
            // time zone.
            Singleton<SlotUserManager>.Instance._userData.boostBonusLogInAdsTimeStamp = System.DateTime.UtcNow;
            Singleton<CheckBoostLogInBonus>.Instance.isCheckBoostBonus = true;
            EventManager.QueueEvent(new Ev.ServerAds.SucessfulEvent("ClaimLogInBonusAds", result.jsonResult));
                       
        }
        else if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.INVALID_JSON)
        {
            _logger.Trace("Callback_Success --> ConnectResult.INVALID_JSON");
            Callback_Failed(result);
        }
        else if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.ERROR)
        {
            _logger.Trace("Callback_Success --> ConnectResult.ERROR");
            GALMEZA.Dialog.ButtonEntryInfo buttonInfo = new GALMEZA.Dialog.ButtonEntryInfo("OK", GALMEZA.Dialog.DialogResult.OK);
            GALMEZA.Dialog.BasicMessageBoxInfo messageBoxInfo = new GALMEZA.Dialog.BasicMessageBoxInfo("SERVER_ISSUE --> ", result.jsonResult["result"].str, buttonInfo);
            GALMEZA.Dialog.BasicMessageBox.Show(messageBoxInfo);
            EventManager.QueueEvent(new Ev.ServerAds.FailedEvent("ClaimLogInBonusAds"));
        }
    }
    void Callback_Failed(GALMEZA.Connect.Result.IResult result)
    {
        _logger.Trace("Callback_Failed " + result.rawResult);

        GALMEZA.Dialog.ButtonEntryInfo buttonInfo = new GALMEZA.Dialog.ButtonEntryInfo("OK", GALMEZA.Dialog.DialogResult.OK);
        GALMEZA.Dialog.BasicMessageBoxInfo messageBoxInfo = new GALMEZA.Dialog.BasicMessageBoxInfo("SERVER_ISSUE --> ", result.jsonResult.SafeString("result"), buttonInfo);
        GALMEZA.Dialog.BasicMessageBox.Show(messageBoxInfo);

        EventManager.QueueEvent(new Ev.ServerAds.FailedEvent("ClaimLogInBonusAds"));
    }
}
