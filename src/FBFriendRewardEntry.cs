/*
 * Drives one friend-count reward row and its claim and invite actions. Init copies a bonus record
 * into the title and coin labels and picks which of the invite, claim or complete buttons is
 * visible. It also keeps the transaction id that OnClick_Claim later sends to the server with the
 * current user's usernameCode. A successful claim copies the new coin total into the user data and
 * queues a money event. Invites go through FBManager's app request dialog, and the chosen
 * recipients are sent to the server.
 */
using GALMEZA.Connect;
using GALMEZA.Connect.Result;
using GALMEZA.Dialog;
using GALMEZA.Log;
using GALMEZA.Page;
using System.Reflection;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Logger = GALMEZA.Log.Logger;

public class FBFriendRewardEntry : MonoBehaviour, IPageItem
{
    // -- Static

    private static readonly Logger _logger = LoggerFactory.GetLogger(typeof(FBFriendRewardEntry).Name);

    // -- Editor

    [SerializeField] private Text       titleText        = null;
    [SerializeField] private Text       coinText         = null;
   

    [SerializeField] private GameObject inviteBtnObj     = null;
    [SerializeField] private GameObject claimBtnObj      = null;
    [SerializeField] private GameObject completeBtnObj   = null;


    // -- Instance

    private int transactionID = 0;

	// -- Properties

    public Transform rootTransform
    {
        get { return transform; }
    }

    // -- Methods

    public void Init(JSONObject json)
    {
        _logger.Trace(json.ToString(), MsgColor.red);
        // Reset so that a record without a transaction id claims with 0, which is sent as the
        // string "0".
        transactionID = 0;  
        // For example, total_friends 5 gives "Have 5 Friends" and quantity 1000 gives "1000".
        titleText.text = "Have "+json["total_friends"].n + " Friends";
        coinText.text = "" + json["quantity"].n;

        if (json.HasField("transaction_friend_bonus"))
        {

            // Only the presence of is_claim is tested, not its value. A record that has it shows
            // the completed state; one without it shows the claim button.
            if (json["transaction_friend_bonus"].HasField("is_claim"))
            {

                completeBtnObj.SetActive(true);
                claimBtnObj.SetActive(false);
                inviteBtnObj.SetActive(false);
            }
            else
            {
                
                claimBtnObj.SetActive(true);
                inviteBtnObj.SetActive(false);
                completeBtnObj.SetActive(false);
            }

            if (json["transaction_friend_bonus"].HasField("id"))
            {
              transactionID=(int) json["transaction_friend_bonus"]["id"].n;
            }

            
        }
        else
        {

            // Without a transaction record, only the invite button is shown.
            inviteBtnObj.SetActive(true);
            completeBtnObj.SetActive(false);
            claimBtnObj.SetActive(false);
        }


    }

    public void OnClick_Claim()
    {
        BasicWaitDialog.Show();
        // The wait dialog stays up until one of the two callbacks closes it.
        ServerConnect.ClaimFBFriendBonus(Singleton<SlotUserManager>.Instance._userData.usernameCode,transactionID.ToString(), Callback_ClaimFBFriendBonus_Success, Callback_ClaimFBFriendBonus_Failed);
    }

    #region Connect server

    private void Callback_ClaimFBFriendBonus_Log(MethodBase method, IResult result)
    {
        string aClassMethodName = Logger.MethodName(method);

        _logger.Trace("{0} checkResult={1} serverCode=({2}){3}",
            aClassMethodName,
            result.connectResult.ToString(),
            result.serverCode,
            result.serverCode.ToString());

        _logger.Debug("{0} jsonRespond=\n{1}",
            MsgColor.cyan,
            aClassMethodName,
            result.jsonResult.Print(true)
            );
    }

    private void Callback_ClaimFBFriendBonus_Success(IResult result)
    {
        Callback_ClaimFBFriendBonus_Log(MethodBase.GetCurrentMethod(), result);
        // Closed before the switch, so the dialog goes away for every connect result, not only
        // SUCCESS.
        BasicWaitDialog.CloseActiveDialog();
        switch (result.connectResult)
        {
            case ConnectResult.SUCCESS:
                // Each item whose item_id is 1 overwrites the stored coin total with its quantity;
                // the queued money event follows after the loop.
                foreach (JSONObject item in result.jsonResult["mobile_user_info"]["item_list"].list)
                    if (item["item_id"].n == 1) Singleton<SlotUserManager>.Instance._userData.coin = item["quantity"].n;
                EventManager.QueueEvent(new SlotInfoEvent.OnSetMoney());
                break;

            case ConnectResult.INVALID_JSON:
            case ConnectResult.ERROR:
            case ConnectResult.FAIL:
                break;
        }
    }

    private void Callback_ClaimFBFriendBonus_Failed(IResult result)
    {
        BasicWaitDialog.CloseActiveDialog();
        _logger.Error("{0} checkResult={1}",
            Logger.MethodName(MethodBase.GetCurrentMethod()),
             result.rawResult
            );
    }

    #endregion
    public void OnClicked_InviteFriend()
    {
        FBManager.Instance.InviteFriends_AppRequest(
        string.Empty,
        "Let's Play Pirate Penguin!!",
        (canceled, json) =>
           {
            // A cancelled dialog, a null response, or a response with no recipients in "to" ends
            // here, without a wait dialog or server call.
            if (canceled) { return; }
            if (json == null) { return; }
            if (!json.HasField("to")) { return; }
            if (json["to"].Count == 0) { return; }

            BasicWaitDialog.Show();
            // The usernameCode and the raw "to" array go to the server; the success and failure
            // callbacks both only close the wait dialog.
            ServerConnect.UpdateFriendWithFB(Singleton<SlotUserManager>.Instance._userData.usernameCode, json["to"],
            r => BasicWaitDialog.CloseActiveDialog(), r => BasicWaitDialog.CloseActiveDialog());
        });
    }
}
