/*
 * Fetches the game balance data from the server and keeps a copy on disk under "SMPointInfo". On
 * success, the raw reply is saved and sent in OnSuccessfulGetGameBalance along with a "V " version
 * label read from gamebalance.gbversion. On failure, the saved copy is loaded, or the bundled
 * SMPointInfo text asset when nothing is saved, and a dialog shows either the server's error_msg
 * or a generic connection message.
 */
using System;
using UnityEngine;

using NLog;

public class GameBalanceManager : MonoBehaviour
{
    NLog.Logger _logger = LoggerFactory.GetLogger("GameBalanceManager", LogLevel.Unassigned);
    /// <summary>
    /// Holds the current balance text, taken from either the server reply or the local fallback.
    /// </summary>
    string _balanceInfo;

    private void Start()
    {

    }

    void OnEnable()
    {
        EventManager.AddListener<SlotGameBalanceEvent.OnGetGameBalance>(OnGetGameBalance);
    }

    void OnDisable()
    {
        EventManager.RemoveListener<SlotGameBalanceEvent.OnGetGameBalance>(OnGetGameBalance);
    }
    void Update()
    {
    }

    #region "Update Game Balance"
    private void OnGetGameBalance(SlotGameBalanceEvent.OnGetGameBalance tEvent)
    {
        ServerConnect.GetGameBalance(tEvent._username, tEvent._sessionKey, OnGetGameBalanceSucess, OnGetGameBalanceFail
            );
    }

    private void OnGetGameBalanceFail(GALMEZA.Connect.Result.IResult result)
    {
        Debug.Log("OnGetGameBalanceFail :: " + result.rawResult);
        // The local copy is loaded before any dialog, so balance data is written to disk whatever
        // the kind of failure.
        LoadSlotBalanceFromLocal();
        JSONObject tAllInfo = new JSONObject(result.rawResult, -2, false, false);
        string tVersion = tAllInfo.HasField("gamebalance")
            ? "V " + Psss.removeQuotes(tAllInfo["gamebalance"]["gbversion"].ToString())
            : string.Empty;

        // An empty raw reply is treated as no connection; a reply containing error_msg shows that
        // message with its quotes removed.
        if (string.IsNullOrEmpty(result.rawResult))
        {
            DialogCtrl.instance.PushDialogOK("Unable to connect server.", "OK", gameObject, "OnClickOkOnGameBalanceDialog");
            return;
        }
        else if (result.rawResult.Contains("error_msg"))//Server Error.
        {
            if (result.rawResult.Contains("error_msg"))
            {
                string tError = Psss.removeQuotes(tAllInfo["error_msg"].ToString());
                DialogCtrl.instance.PushDialogOK(tError, "OK", gameObject, "OnClickOkOnGameBalanceDialog");
            }
        }
        else
        {
            if (gameObject != null)
            {
                DialogCtrl.instance.PushDialogOK("Unable to connect server.", "OK", gameObject, "OnClickOkOnGameBalanceDialog");
            }
        }
    }

    private void LoadSlotBalanceFromLocal()
    {
        _balanceInfo = Psss.readFromDisk("SMPointInfo");
        // Falls back to the bundled asset when nothing is saved, then writes it to disk so the
        // next read finds it there.
        if (string.IsNullOrEmpty(_balanceInfo))
        {
            TextAsset tTextAsset = Resources.Load<TextAsset>("SMPointInfo");
            _balanceInfo = tTextAsset.text;
        }
        Psss.writeToDisk(_balanceInfo, "SMPointInfo");
    }

    private void OnGetGameBalanceSucess(GALMEZA.Connect.Result.IResult result)
    {
        Debug.Log("OnGetGameBalanceSucess :: " + result.rawResult);
        if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.SUCCESS)
        {
            _balanceInfo = result.rawResult;
            Psss.writeToDisk(_balanceInfo, "SMPointInfo");
            string tVersion = "V " + Psss.removeQuotes(result.jsonResult["gamebalance"]["gbversion"].ToString());
            EventManager.QueueEvent(new SlotGameBalanceEvent.OnSuccessfulGetGameBalance(_balanceInfo, true, tVersion));
        }
        else if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.INVALID_JSON)
        {

        }
        else if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.ERROR)
        {
            _logger.Trace("Get Game Balance Fail");
        }
    }
 #endregion
}
