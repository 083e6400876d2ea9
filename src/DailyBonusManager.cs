/*
 * Serves two daily-bonus requests: fetching the bonus state and claiming it. A fetch stores the
 * remaining wait, the transaction id and the chosen reward in the user manager's data, and it
 * refreshes the session key. A claim sends back the stored dailyBonus_transaction_id, so a fetch
 * is expected to have run first. Results reach the rest of the game only as queued events, and
 * both requests queue the same OnFailDailyBonus event on failure.
 */
using UnityEngine;
using System;
using NLog;

public class DailyBonusManager : MonoBehaviour
{

    NLog.Logger _logger = LoggerFactory.GetLogger("DailyBonusManager", LogLevel.Unassigned);

    private void Start()
    {

    }

    void OnEnable()
    {
        EventManager.AddListener<SlotDailyBonusEvent.OnGetDailyBonus>(OnGetDailyBonus);
        EventManager.AddListener<SlotDailyBonusEvent.OnClaimDailyBonus>(OnClaimDailyBonus);
    }

    void OnDisable()
    {
        EventManager.RemoveListener<SlotDailyBonusEvent.OnGetDailyBonus>(OnGetDailyBonus);
        EventManager.RemoveListener<SlotDailyBonusEvent.OnClaimDailyBonus>(OnClaimDailyBonus);
    }
    private void Update()
    {
    }

    private void OnGetDailyBonus(SlotDailyBonusEvent.OnGetDailyBonus tEvent)
    {
        ServerConnect.SMDailyBonus(tEvent._username,  tEvent._sessionKey, OnSucessfulGetDailyBonus, OnFailGetDailyBonus);
    }

    private void OnClaimDailyBonus(SlotDailyBonusEvent.OnClaimDailyBonus tEvent)
    {
        // The transaction id comes from the last fetch, not from the event; if that fetch found no
        // id, 0 is sent.
        ServerConnect.SMClaimDailyBonus(tEvent._username,
            tEvent._sessionKey, Singleton<SlotUserManager>.Instance._userData.dailyBonus_transaction_id,
            OnSucessfulClaimDailyBonus, OnFailClaimDailyBonus);
    }

    private void OnSucessfulGetDailyBonus(GALMEZA.Connect.Result.IResult result)
    {
        _logger.Trace("OnSucessfulGetDailyBonus --> " + result.rawResult);
        if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.SUCCESS)
        {
            _logger.Trace("Callback_Success --> ConnectResult.SUCCESS");
            ParseResultgetDailyBonusJson(result);
        }
        else if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.INVALID_JSON)
        {
            _logger.Trace("Callback_Success --> ConnectResult.INVALID_JSON");
            OnFailGetDailyBonus(result);
        }
        else if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.ERROR)
        {
            _logger.Trace("Callback_Success --> ConnectResult.ERROR");

            // Error code 4812 still carries a daily-bonus body, so it is parsed like a success;
            // any other error fails the fetch.
            if (result.serverCode == 4812)
            {
                ParseResultgetDailyBonusJson(result);
            }
            else
            {
                OnFailGetDailyBonus(result);
            }
       }
    }

    private void ParseResultgetDailyBonusJson(GALMEZA.Connect.Result.IResult result)
    {
        // The test is a substring search on the raw text, so any occurrence of "timeremain"
        // selects this branch, which then reads dailybonus.timeremain from the parsed JSON.
        if (result.rawResult.Contains("timeremain"))
        {
            Singleton<SlotUserManager>.Instance._userData.dailyBonusRemain = result.jsonResult["dailybonus"]["timeremain"].n;
            // Here timeremain is treated as seconds from now: a value of 3600 received at 12:00
            // UTC sets the ready time to 13:00 UTC.
            Singleton<SlotUserManager>.Instance._userData.dailyBonusRemainDateTime = DateTime.UtcNow.AddSeconds(Singleton<SlotUserManager>.Instance._userData.dailyBonusRemain);
        }
        else
        {
            Singleton<SlotUserManager>.Instance._userData.dailyBonusRemain = 0;
            // MinValue marks the bonus as available now and pairs with a remain of 0.
            Singleton<SlotUserManager>.Instance._userData.dailyBonusRemainDateTime = DateTime.MinValue;
        }
        if (result.jsonResult["dailybonus"].HasField("transaction_daily_bonus_id"))
        {
            // Stored for the later claim request; 0 is written when the field is absent, so an id
            // from an earlier fetch is not reused.
            Singleton<SlotUserManager>.Instance._userData.dailyBonus_transaction_id = (int)result.jsonResult["dailybonus"]["transaction_daily_bonus_id"].n;
        }
        else
        {
            Singleton<SlotUserManager>.Instance._userData.dailyBonus_transaction_id = 0;
        }
        _logger.Trace("Callback_Success --> ConnectResult.SUCCESS --> Transaction ID " + Singleton<SlotUserManager>.Instance._userData.dailyBonus_transaction_id);

        if (result.jsonResult["dailybonus"].HasField("choices"))
        {
            // got_choice_id is read only when choices exists. Each choice whose id equals it
            // writes its quantity and item_id, so with duplicate ids the last one wins, and with
            // no match the previous values stay.
            int tGotChoiceID = (int)result.jsonResult["dailybonus"]["got_choice_id"].n;
            int tChoiceID = 0;
            foreach (JSONObject tInfo in result.jsonResult["dailybonus"]["choices"].list)
            {
                tChoiceID = (int)tInfo["id"].n;
                if (tChoiceID == tGotChoiceID)
                {
                    Singleton<SlotUserManager>.Instance._userData.dailyBonus_quantity_id = (int)tInfo["quantity"].n;
                    Singleton<SlotUserManager>.Instance._userData.dailyBonus_item_id = (int)tInfo["item_id"].n;
                }
            }
        }

        if (result.jsonResult.HasField("mobile_user_info"))
        {
            // The reply's session key replaces the stored one before the success event is queued,
            // so later requests use it.
            Singleton<SlotUserManager>.Instance._userData.sessionKey = result.jsonResult["mobile_user_info"]["last_session_key"].str;
        }

        EventManager.QueueEvent(new SlotDailyBonusEvent.OnSucessfullDailyBonus(result.jsonResult));
    }

    private void OnFailGetDailyBonus(GALMEZA.Connect.Result.IResult result)
    {
       // The result is not inspected; only an empty fail event is queued.
       EventManager.QueueEvent(new SlotDailyBonusEvent.OnFailDailyBonus());
    }

    private void OnSucessfulClaimDailyBonus(GALMEZA.Connect.Result.IResult result)
    {        
        _logger.Trace("OnSucessfulClaimDailyBonus --> " + result.rawResult);
        if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.SUCCESS)
        {
            
            if (result.rawResult.Contains("timeremain"))
            {
                // In the claim reply, timeremain is converted as a Unix timestamp instead of being
                // added to the current time as in the fetch.
                double tTime = result.jsonResult["dailybonus"]["timeremain"].n;
                Singleton<SlotUserManager>.Instance._userData.dailyBonusRemainDateTime =
                    UTCHelper.ConvertFromUnixTimestamp (tTime);

                int tItemID = 0;
                // Scans the returned item list for item_id 1, copies its quantity into coin, and
                // queues OnSetMoney for each match; other items are ignored.
                foreach(JSONObject tInfo in result.jsonResult["mobile_user_info"]["item_list"].list)
                {
                    tItemID = (int)tInfo["item_id"].n;
                    if(tItemID == 1)
                    {
                        Singleton<SlotUserManager>.Instance._userData.coin = tInfo["quantity"].n;
                        EventManager.QueueEvent(new SlotInfoEvent.OnSetMoney());
                    }
                }
                _logger.Trace("OnSucessfulClaimDailyBonus --> Time Remain :: " + Singleton<SlotUserManager>.Instance._userData.dailyBonusRemainDateTime.ToString());
            }
            else
            {
                // No remaining time: the bonus is ready now, as after a fetch without one.
                Singleton<SlotUserManager>.Instance._userData.dailyBonusRemain = 0;
                Singleton<SlotUserManager>.Instance._userData.dailyBonusRemainDateTime = DateTime.MinValue;
               
            }               
           
            // Queued in both branches, after the user data has been updated.
            EventManager.QueueEvent(new SlotDailyBonusEvent.OnSucessfullCalimDailyBonus(result.jsonResult));

        }
        else if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.INVALID_JSON)
        {
            _logger.Trace("Callback_Success --> ConnectResult.INVALID_JSON");
            OnFailClaimDailyBonus(result);
        }
        else if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.ERROR)
        {
            _logger.Trace("Callback_Success --> ConnectResult.ERROR");
            OnFailClaimDailyBonus(result);
        }
    }

    private void OnFailClaimDailyBonus(GALMEZA.Connect.Result.IResult result)
    {
        EventManager.QueueEvent(new SlotDailyBonusEvent.OnFailDailyBonus());
    }
}
