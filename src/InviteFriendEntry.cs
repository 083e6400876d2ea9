/*
 * Shows one quest row built from a JSON record and reports clicks to its owner. Init keeps the
 * record and the click callback, then fills the title, reward text, button states and transaction
 * id from that record. OnClicked hands the row back, so the caller can read its json and
 * transactionID.
 */
using GALMEZA.Log;
using GALMEZA.Page;
using System;
using UnityEngine;
using UnityEngine.UI;
using Logger = GALMEZA.Log.Logger;

public class InviteFriendEntry : MonoBehaviour, IPageItem
{ 
    // -- Editor

    [SerializeField] private Text       _labelTitle      = null;
    [SerializeField] private Text       _labelReward     = null;

    [SerializeField] private GameObject collectButton    = null;
    [SerializeField] private GameObject rewardObj        = null;
    [SerializeField] private GameObject completeBtnObj   = null;
    [SerializeField] private GameObject InviteBtnObj     = null;

    // -- Instance
   [HideInInspector]   public int transactionID = 0;

    private Action<InviteFriendEntry> _callbackOnClicked = null;

    // -- Instance

    public JSONObject json { get; private set; }

	// -- Private

    private Logger _logger = LoggerFactory.GetLogger("InviteFriendEntry");

    // -- Properties

    public Transform rootTransform
    {
        get { return transform; }
    }

    // -- Methods

    public void Init(JSONObject json, Action<InviteFriendEntry> callbackOnClicked)
    {
        this.json      = json;
        _callbackOnClicked       = callbackOnClicked;

        SetTitle();
        SetReward();
        SetClaimButton();
        // transactionID is assigned only when transaction_daily_quest_id exists; otherwise it
        // keeps its current value, which is 0 on a new row.
        SetTransactionID();
    }

    public void OnClaimedMission()
    {
        // Matches the is_claim 1 state of SetClaimButton; the invite button is left as it is.
        collectButton.SetActive(false);
        rewardObj.SetActive(false);
        completeBtnObj.SetActive(true);
    }

    private void SetTitle()
    {
        if (json.HasField("daily_name"))
        {
            _labelTitle.text = json.SafeString("daily_name");
        }
        else
        {
            // A missing daily_name clears the label rather than keeping the prefab's text.
            _labelTitle.text = string.Empty;
        }
    }

    private void SetReward()
    {
        _labelReward.text = json.SafeString("got_item_quantity");
    }

    private void SetClaimButton()
    {
        // There are three states. An is_claim of 1 shows only the complete marker; any other
        // is_claim value shows the collect button and the reward; no is_claim shows the reward
        // without a collect button.
        if (json.HasField("is_claim"))
        {
            int isClaim = json.SafeInt("is_claim");
            if (isClaim == 1)
            {
                collectButton.SetActive(false);
                rewardObj.SetActive(false);
                completeBtnObj.SetActive(true);
            }
            else
            {
                collectButton.SetActive(true);
                rewardObj.SetActive(true);
                completeBtnObj.SetActive(false);
            }
        }
        else
        {
            collectButton.SetActive(false);
            rewardObj.SetActive(true);
            completeBtnObj.SetActive(false);
        }
    }

    private void SetTransactionID()
    {
        if (json.HasField("transaction_daily_quest_id"))
        {
            transactionID = json.SafeInt("transaction_daily_quest_id");
        }
    }

    public void OnClicked()
    {
        
        // A row built with a null callback ignores clicks.
        if (_callbackOnClicked != null)
        {
            _callbackOnClicked(this);
        }
    }
}
