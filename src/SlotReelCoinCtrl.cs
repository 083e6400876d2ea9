/*
 * Keeps the player's coin balance, the spin winnings and the server's copy of the coins in step
 * for a slot scene. Handlers registered in OnEnable drive it. CalculateSpendMoney takes the bet
 * off before a spin, or hands off to free-spin counting. UpdateMoneyAndWinText adds the spin's win
 * to the shared SlotMachine totals and animates the numbers, and the send-coin handlers report
 * before, paid, after and spend figures to the server, whose reply can overwrite the local coin,
 * level and experience. A big-win ad offer runs through the same handlers: the reply can flag an
 * ad, closing the big-win dialog asks the player, and the server's ad id travels with the next
 * coin report.
 */
using UnityEngine;

public class SlotReelCoinCtrl : MonoBehaviour
{

    /// <summary>
    /// Paid total as it stood after the last win was added; the win text settles on this value when
    /// its tween ends or after the delay coroutine.
    /// </summary>
    private double tempCountWin;
    /// <summary>
    /// Balance the money tween aims for; in the bonus-game path it becomes the stored coin once the
    /// tween finishes.
    /// </summary>
    private double tempCountMoney;
    /// <summary>
    /// Ad transaction id from the GetBigWinBonusAds reply, kept until an ad closes and it is sent
    /// back with ClaimBigWinBonusAds.
    /// </summary>
    private int adID;

    private static readonly NLog.Logger _logger = NLog.LoggerFactory.GetLogger("SlotReelCoinCtrl");


    void Start()
    {
 
    }

    /// <summary>
    /// Each listener added here is removed in OnDisable, so a disabled object gets no events and
    /// leaves no handlers behind on EventManager.
    /// </summary>
    void OnEnable()
    {
        EventManager.AddListener<SlotReelCoinEvent.OnUpdateMoney>(UpdateMoneyAndWinText);

        EventManager.AddListener<SlotReelCoinEvent.OnSendCoinEvent>(OnSendMoneyToSeverWithLose);
        EventManager.AddListener<SlotReelCoinEvent.OnCheckAuthenticateCoinEvent>(CheckAuthenticateSendMoneyToSever);
        EventManager.AddListener<SlotReelCoinEvent.CalculateSpendMoney>(CalculateSpendMoney);
        EventManager.AddListener<Ev.Animation.DialogEvent>(Callback_BigWinClose);
        EventManager.AddListener<Ev.ServerAds.SucessfulEvent>(Callback_SuccessfulServerAds);
        EventManager.AddListener<Ev.ServerAds.FailedEvent>(Callback_FailedServerAds);
        EventManager.AddListener<Ev.Ads.CloseAdsEvent>(Callback_CloseAds);
    }

    void OnDisable()
    {
        EventManager.RemoveListener<SlotReelCoinEvent.OnUpdateMoney>(UpdateMoneyAndWinText);

        EventManager.RemoveListener<SlotReelCoinEvent.OnSendCoinEvent>(OnSendMoneyToSeverWithLose);
        EventManager.RemoveListener<SlotReelCoinEvent.OnCheckAuthenticateCoinEvent>(CheckAuthenticateSendMoneyToSever);
        EventManager.RemoveListener<SlotReelCoinEvent.CalculateSpendMoney>(CalculateSpendMoney);
        EventManager.RemoveListener<Ev.Animation.DialogEvent>(Callback_BigWinClose);
        EventManager.RemoveListener<Ev.ServerAds.SucessfulEvent>(Callback_SuccessfulServerAds);
        EventManager.RemoveListener<Ev.ServerAds.FailedEvent>(Callback_FailedServerAds);
        EventManager.RemoveListener<Ev.Ads.CloseAdsEvent>(Callback_CloseAds);
    }


    /// <summary>
    /// Credits a bonus-game win (slotWinBN): coin is not changed here but in
    /// OnFinishUpdateMoneyBNGameText after the 0.7 s tween, so the server report waits for the
    /// animation.
    /// </summary>
    public void UpdateMoneyBonusGame()
    {
        Debug.LogError("UpdateMoneyBonusGame");
        tempCountMoney = Singleton<SlotMachine>.Instance.slotWinBN + Singleton<SlotUserManager>.Instance._userData.coin;
        EventManager.QueueEvent(new SlotEvent.OnDeactiveLowerBarEvent());
        EventManager.QueueEvent(new SlotEvent.OnDeactiveUpperBarEvent(false));

        // The bonus win also counts toward the free-spin run total and is stored through
        // SetFreeSpinTotalWin.
        Singleton<SlotMachine>.Instance.slotTotalWinForFreeSpin = Singleton<SlotMachine>.Instance.slotTotalWinForFreeSpin + Singleton<SlotMachine>.Instance.slotWinBN;
        Singleton<SlotUserManager>.Instance.SetFreeSpinTotalWin(Singleton<SlotMachine>.Instance.slotTotalWinForFreeSpin);


        // iTween finds the onupdate and oncomplete methods by name on this gameObject; the start
        // value casts coin to int first, so 1000.75 animates from 1000.
        iTween.ValueTo(gameObject,
                   iTween.Hash("from", (int)Singleton<SlotUserManager>.Instance._userData.coin, "to", (int)Singleton<SlotUserManager>.Instance._userData.coin + Singleton<SlotMachine>.Instance.slotWinBN, "time", 0.7f, "easetype", "easeInOutQuad",
                       "oncomplete", "OnFinishUpdateMoneyBNGameText", "onupdate", "SetTextMoneyiTween"));
    }

    /// <summary>
    /// Win equals slotWin × bet plus a boost of slotWin × bet × boostBonus × boostBonusLogInAds.
    /// For example, slotWin 5, bet 10, boostBonus 0.5 and boostBonusLogInAds 1 give a base of 50, a
    /// boost of 25 and a win of 75.
    /// </summary>
    public void UpdateMoneyAndWinText(SlotReelCoinEvent.OnUpdateMoney events)
    {
        double tempBet = Singleton<SlotUserManager>.Instance.GetSlotBet();
        double tempBoostBonus = Singleton<SlotUserManager>.Instance._userData.boostBonus * Singleton<SlotUserManager>.Instance._userData.boostBonusLogInAds;
        double boostResult = Singleton<SlotMachine>.Instance.slotWin * tempBet * tempBoostBonus;
        // The cast truncates toward zero, so a boost of 12.9 adds 12; only the boost loses its
        // fraction, and the base part keeps it.
        int winboost = (int)boostResult;

    

        double tempMoney = Singleton<SlotMachine>.Instance.slotWin * tempBet + winboost;

        _logger.Trace("UpdateMoneyAndWinText:: win : " + Singleton<SlotMachine>.Instance.slotWin + " Bet :: " + tempBet
           + " Boost Rate :: " + Singleton<SlotUserManager>.Instance._userData.boostBonus +" Boost Result :: " + winboost, NLog.MsgColor.yellow);


        // Read the paid total before the increment below, because this win is already added as
        // tempMoney; swapping the two lines would count the win twice in the target balance.
        tempCountMoney = Singleton<SlotUserManager>.Instance._userData.coin + Singleton<SlotMachine>.Instance.slotMoneyTotalPaided + tempMoney;

        Singleton<SlotMachine>.Instance.slotTotalWin += tempMoney;
        Singleton<SlotMachine>.Instance.slotTotalWinForFreeSpin = Singleton<SlotMachine>.Instance.slotTotalWinForFreeSpin + tempMoney;
        Singleton<SlotMachine>.Instance.slotMoneyTotalPaided += tempMoney;
        // Snapshot after the increment: the win text ends on the total paid so far this round, not
        // on this spin alone.
        tempCountWin = Singleton<SlotMachine>.Instance.slotMoneyTotalPaided;

        

        Singleton<SlotUserManager>.Instance.SetFreeSpinTotalWin(Singleton<SlotMachine>.Instance.slotTotalWinForFreeSpin);

        // Two 0.3 s tweens run together: the win text counts up from 0 to this spin's win, and the
        // balance runs toward tempCountMoney and ends in OnFinishUpdateMoneyText.
        iTween.ValueTo(gameObject,
           iTween.Hash("from", 0, "to", (int)tempMoney, "time", 0.3f, "easetype", "easeInOutQuad", 
               "oncomplete", "OnFinishUpdateWinText", "onupdate", "SetTextWiniTween"));

        iTween.ValueTo(gameObject,
           iTween.Hash("from", Singleton<SlotUserManager>.Instance._userData.coin, "to",(int)tempCountMoney, "time", 0.3f, "easetype", "easeInOutQuad",
               "oncomplete", "OnFinishUpdateMoneyText", "onupdate", "SetTextMoneyiTween"));


        // Queued at once, not when the tweens end, so listeners react before the animations
        // finish.
        EventManager.QueueEvent(new SlotReelCoinEvent.OnFinishUpdateMoney());
    }

    /// <summary>
    /// Stores the current coin as slotMoneyBeforeSpin, the base SendMoneyToSever computes from, and
    /// clears the shown win.
    /// </summary>
    private void ResetAllMoneyInScene()
    {
        Singleton<SlotMachine>.Instance.slotMoneyBeforeSpin = Singleton<SlotUserManager>.Instance._userData.coin;
        Singleton<SlotMachine>.Instance.slotWin = 0;
        SetTextWin(Singleton<SlotMachine>.Instance.slotWin);
        EventManager.QueueEvent(new SlotInfoEvent.OnSetMoney());
    }
    void SetTextWiniTween(int newValue) 
    {
        _logger.Trace("Call OnSetTotalWin", NLog.MsgColor.lightblue);
        SetTextWin(newValue);
    }
    void SetTextMoneyiTween(int newValue)
    {

    }
    /// <summary>
    /// Runs when the bonus tween ends: it commits the target as coin, adds the bonus to the paid
    /// total, then reports using the new coin.
    /// </summary>
    void OnFinishUpdateMoneyBNGameText() 
    {
        Singleton<SlotUserManager>.Instance._userData.coin = tempCountMoney;
        EventManager.QueueEvent(new SlotInfoEvent.OnSetMoney());

        Singleton<SlotMachine>.Instance.slotMoneyTotalPaided = Singleton<SlotMachine>.Instance.slotMoneyTotalPaided + Singleton<SlotMachine>.Instance.slotWinBN;
        _logger.Trace("OnFinishUpdateMoneyBNGameText", NLog.MsgColor.red);
        SendMoneyToSeverForBonus(Singleton<SlotMachine>.Instance.slotWinBN, Singleton<SlotMachine>.Instance.slotMoneyTotalSpend);
      
    }
    void OnFinishUpdateMoneyText() 
    {
        EventManager.QueueEvent(new SlotInfoEvent.OnSetMoney());
        _logger.Trace("OnFinishUpdateMoneyText", NLog.MsgColor.red);
    }
    void OnFinishUpdateWinText()
    {
        _logger.Trace("Call OnSetTotalWin", NLog.MsgColor.lightblue);
        SetTextWin(tempCountWin);
    }

    /// <summary>
    /// Reports the round from the shared paid and spent totals through the before-spin formula in
    /// SendMoneyToSever.
    /// </summary>
    void OnSendMoneyToSeverWithLose(SlotReelCoinEvent.OnSendCoinEvent events)
    {
        _logger.Trace("OnSendMoneyToSever", NLog.MsgColor.red);
        SendMoneyToSever(Singleton<SlotMachine>.Instance.slotMoneyTotalPaided, Singleton<SlotMachine>.Instance.slotMoneyTotalSpend);
    }

    /// <summary>
    /// Queues two total-win updates, first the bonus win and then the round's paid total.
    /// </summary>
    void OnAfterBonusGameFinishUpdateWinText()
    {
        SetTextWin(Singleton<SlotMachine>.Instance.slotWinBN);
        SetTextWin(tempCountWin);
    }

    /// <summary>
    /// Coroutine: it only runs when started with StartCoroutine, and it shows tempCountWin after
    /// 0.6 s.
    /// </summary>
    System.Collections.IEnumerator OnDelayWinText() 
    {
        yield return new WaitForSeconds(0.6f);
        SetTextWin(tempCountWin);
    }

    /// <summary>
    /// Final coin equals the balance before the spin, minus the spend, plus the paid amount. For
    /// example, before 1000, spend 50 and paid 75 give 1025.
    /// </summary>
    void SendMoneyToSever(double totalPaid,double totalSpend)
    {
        double money = Singleton<SlotMachine>.Instance.slotMoneyBeforeSpin - totalSpend + totalPaid;
        _logger.Trace("SendMoneyToSever Final Coin  :: " + money + " Money Before Spin:: " + Singleton<SlotMachine>.Instance.slotMoneyBeforeSpin+
            " Paid :: " + totalPaid + " Spend :: " + totalSpend, NLog.MsgColor.red);

        SendMoneyToSeverWithMoney(Singleton<SlotMachine>.Instance.slotMoneyBeforeSpin, money, totalPaid, totalSpend);

    }
    /// <summary>
    /// Works backwards from a coin that already holds the win: before = coin − paid + spend. A coin
    /// of 1050 after a 50 bonus with spend 0 gives a before value of 1000.
    /// </summary>
    void SendMoneyToSeverForBonus(double totalPaid, double totalSpend)
    {
        double moneyBefore = Singleton<SlotUserManager>.Instance._userData.coin - totalPaid + totalSpend;
        double money = Singleton<SlotUserManager>.Instance._userData.coin;

        Debug.Log("SendMoneyToSever :: " + money + "Money Before :: "+ moneyBefore+ " Paid :: " + totalPaid + " Spend :: "+totalSpend);

        SendMoneyToSeverWithMoney(moneyBefore, money,totalPaid,totalSpend);
    }

    void SendMoneyToSeverWithMoney(double moneyBefore, double money,double totalPaid, double totalSpend)
    {
        // While more free spins remain than were just awarded, the spin is free, so the reported
        // spend becomes 0; this is the same test CalculateSpendMoney uses.
        if (Singleton<SlotMachine>.Instance.freeSpin - Singleton<SlotMachine>.Instance.slotAmountOfFreeSpin > 0)
        {
            totalSpend = 0;
        }

        // All four amounts are truncated toward zero before sending, so 1025.75 goes out as
        // "1025".
        int tempBeforeMoney = ConvertDoubleToInt(moneyBefore);
        int tempPaid = ConvertDoubleToInt(totalPaid);
        int tempTotalMoney = ConvertDoubleToInt(money);
        int tempTotalSpend = ConvertDoubleToInt(totalSpend);

        Debug.Log("money before spin :: " + tempBeforeMoney);
        Debug.Log("total paid :: "+ tempPaid + "  totalmoney :: " + tempTotalMoney);
        Debug.Log("total spend :: " + tempTotalSpend);

        // The scene value sent is the entry for the current scene name plus one. bigWinAdID
        // travels with the report, and both callbacks below queue OnFinishSendCoinEvent.
        ServerConnect.SMSendCoin(Singleton<SlotUserManager>.Instance._userData.usernameCode,
                             Singleton<SlotUserManager>.Instance._userData.sessionKey,
                             Singleton<SlotUserManager>.Instance._userData.sceneNameList[Singleton<SlotMachine>.Instance.currSceneName] + 1,
                             tempBeforeMoney.ToString(),
                             tempPaid.ToString(),
                             tempTotalMoney.ToString(),
                             tempTotalSpend.ToString(),
                             Singleton<SlotUserManager>.Instance._userData.bigWinAdID,
                             sendMoneyCallBackSucessed,
                             sendMoneyCallBackFailed);

       
    }

    int ConvertDoubleToInt(double value) 
    {
        return (int)value;
    }

    /// <summary>
    /// Takes spend and paid from the event rather than the shared totals, sends them as unconverted
    /// double strings and skips the free-spin zeroing.
    /// </summary>
    void CheckAuthenticateSendMoneyToSever(SlotReelCoinEvent.OnCheckAuthenticateCoinEvent events)
    {
        double money = Singleton<SlotMachine>.Instance.slotMoneyBeforeSpin - events._totalSpend + events._totalPaided;

        Debug.Log("SendMoneyToSever :: " + money);

        ServerConnect.SMSendCoin(Singleton<SlotUserManager>.Instance._userData.usernameCode,
                             Singleton<SlotUserManager>.Instance._userData.sessionKey,
                             Singleton<SlotUserManager>.Instance._userData.sceneNameList[Singleton<SlotMachine>.Instance.currSceneName] + 1,
                             Singleton<SlotMachine>.Instance.slotMoneyBeforeSpin.ToString(),
                             events._totalPaided.ToString(),
                             money.ToString(),
                             events._totalSpend.ToString(),
                             Singleton<SlotUserManager>.Instance._userData.bigWinAdID,
                             sendMoneyCallBackSucessed,
                             sendMoneyCallBackFailed);
    }

    void sendMoneyCallBackSucessed(GALMEZA.Connect.Result.IResult result)
    {
		JSONObject resultJson = result.jsonResult;
        _logger.Info("sendMoneyCallBackSucessed :: " + result.rawResult);
		
        string code = Psss.removeQuotes(resultJson["code"].ToString());
        double coin = 0.0D;


        // Only a SUCCESS result updates local state; an ERROR result goes to the failed callback
        // below.
        if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.SUCCESS)
        {
            if (result.jsonResult.HasField("can_watch_ads"))
            {
                Singleton<SlotUserManager>.Instance._userData.canBoostBigWin = (int)result.jsonResult["can_watch_ads"].n;
            }

            _logger.Trace("sendMoneyCallBackSucessed :: "+ Singleton<SlotUserManager>.Instance._userData.canBoostBigWin);

            // A value of 1 requests the ad once and then becomes 2, the state Callback_BigWinClose
            // waits for before offering the ad.
            if (Singleton<SlotUserManager>.Instance._userData.canBoostBigWin == 1) 
            {
                EventManager.QueueEvent(new Ev.ServerAds.ConnectServerEvent("GetBigWinBonusAds", 0));
                Singleton<SlotUserManager>.Instance._userData.canBoostBigWin = 2;
            }
            // Cleared after every reply, so a claimed ad id is sent with one report only.
            Singleton<SlotUserManager>.Instance._userData.bigWinAdID = 0;

            // Checks the raw text for "item_list", then walks mobile_user_info.item_list for
            // item_id 1. Its quantity, rounded to 2 places, replaces the local coin only when
            // positive, so a zero keeps the locally computed balance. Level and experience are
            // taken in the same step, and the spend total is cleared only once that item is found.
            if (result.rawResult.Contains("item_list"))
            {
                foreach (JSONObject info in result.jsonResult["mobile_user_info"]["item_list"].list)
                {
                    if ((int)info["item_id"].n == 1)
                    {
                        coin = info["quantity"].n;
                        Singleton<SlotUserManager>.Instance._userData.slotLevel = (int)result.jsonResult["mobile_user_info"]["lv"].n;
                        Singleton<SlotUserManager>.Instance._userData.slotExp = result.jsonResult["mobile_user_info"]["exp"].n;

                        if (coin > 0)
                        {
                            Singleton<SlotUserManager>.Instance._userData.coin = System.Math.Round(coin, 2);
                            EventManager.QueueEvent(new SlotInfoEvent.OnSetMoney());
                            _logger.Trace("Coin :: " + Singleton<SlotUserManager>.Instance._userData.coin, NLog.MsgColor.green);

                        }
                        //leave the loop
                        Singleton<SlotMachine>.Instance.slotMoneyTotalSpend = 0.0D;
						break;
                    }
                }
            }
            else
            {
                Debug.LogError("Json Resut is bot contain item_list");
            }
        }
        if (result.connectResult == GALMEZA.Connect.Result.ConnectResult.ERROR)
        {
            sendMoneyCallBackFailed(result);
        }
        EventManager.QueueEvent(new SlotReelCoinEvent.OnFinishSendCoinEvent());
    }

    void sendMoneyCallBackFailed(GALMEZA.Connect.Result.IResult result)
    {
        Debug.LogError("sendMoneyCallBackFailed :: " + result.rawResult);
        EventManager.QueueEvent(new SlotReelCoinEvent.OnFinishSendCoinEvent());
    }

    public void sendMoneyCheckAuthenticateCallBackSucessed(string message)
    {
        JSONObject resultJson = new JSONObject(message);
        Debug.Log("sendMoneyCallBackSucessed :: " + message);
        
        string code = Psss.removeQuotes(resultJson["code"].ToString());
        string coinStr = string.Empty;
        double coin = 0.0D;
        // Applies a coin only for code "201" or "454" with a totalcoin field; double.Parse throws
        // on text that is not a number.
        if (code.CompareTo("201") == 0 || code.CompareTo("454") == 0)
        {
            if (message.Contains("totalcoin"))
            {
                coinStr = Psss.removeQuotes(resultJson["totalcoin"].ToString());
                coin = double.Parse(coinStr);
                if (coin > 0)
                {
                    Singleton<SlotUserManager>.Instance._userData.coin = System.Math.Round(coin, 2);
                    EventManager.QueueEvent(new SlotInfoEvent.OnSetMoney());

                }
            }
        }
    }

    /// <summary>
    /// Called by name from the dialog opened in OnLinkWithOtherDevice; it logs out and loads
    /// "PreScene".
    /// </summary>
    void OnClickOKLogOutFB() 
    {
        Singleton<FBManager>.Instance.LogOut();
        Singleton<SlotUserManager>.Instance.LogOutActive();
        UnityEngine.SceneManagement.SceneManager.LoadScene("PreScene");
    }

    void OnLinkWithOtherDevice()
    {
        // Stops auto-spin and hides both bars before the blocking dialog appears.
        Singleton<SlotMachine>.Instance.slotAutoSpinCount = 0;
        EventManager.QueueEvent(new SlotEvent.OnDeactiveLowerBarEvent());
        EventManager.QueueEvent(new SlotEvent.OnDeactiveUpperBarEvent(false));

        DialogCtrl.instance.PushDialogOK("You're linked facebook with other device.\nPlease use different account.", "OK", this.gameObject, "OnClickOKLogOutFB");

    }


    /// <summary>
    /// Spend equals the bet times the line count, rounded to 2 places; for example, 0.25 × 20 lines
    /// gives 5.00. A freespin value of 0 or less means a paid spin, so coin drops, the spend is
    /// kept for the server report and experience grows by the spend. Otherwise
    /// SlotFreeSpinEvent.OnCalculateFreeSpinEvent is queued; the shown CalculateFreespin handles
    /// it, counting the spin and zeroing the spend.
    /// </summary>
    void CalculateSpendMoney(SlotReelCoinEvent.CalculateSpendMoney events) 
    {
        _logger.Info("CalculateSpendMoney");
        double amountOfBet = Singleton<SlotUserManager>.Instance.GetSlotBet();
        double spendMoney = System.Math.Round(amountOfBet * events._amountOfline, 2);
        int freespin = Singleton<SlotMachine>.Instance.freeSpin - Singleton<SlotMachine>.Instance.slotAmountOfFreeSpin;

        _logger.Trace("CalculateSpendMoney :: spendMoney -- " + spendMoney + " amountOfBet :: " + amountOfBet + " Freespin -- " + freespin);

        if (freespin <= 0)
        {

            Singleton<SlotUserManager>.Instance._userData.coin -= System.Math.Round(spendMoney, 2);
            Singleton<SlotMachine>.Instance.slotMoneyTotalSpend = spendMoney;

            _logger.Trace("CalculateSpendMoney :: " + Singleton<SlotUserManager>.Instance._userData.slotExp + " Spend :: " + spendMoney, NLog.MsgColor.blue);
            Singleton<SlotUserManager>.Instance._userData.slotExp = Singleton<SlotUserManager>.Instance._userData.slotExp + spendMoney;
            EventManager.QueueEvent(new SlotInfoEvent.OnSetMoney());
            EventManager.QueueEvent(new SlotInfoEvent.OnSetLevel());

        }
        else 
        {
            _logger.Trace("OnCalculateFreeSpinEvent", NLog.MsgColor.blue);
            EventManager.QueueEvent(new SlotFreeSpinEvent.OnCalculateFreeSpinEvent());
        }
    }

    /// <summary>
    /// The displayed win changes only through the OnSetTotalWin event, not by touching UI here.
    /// </summary>
    void SetTextWin(double number) 
    {
        EventManager.QueueEvent(new SlotInfoEvent.OnSetTotalWin(number));
    }

    /// <summary>
    /// A big-win dialog shown while an ad id is kept (canBoostBigWin 2) only hides on close; the
    /// ad is offered here and the answer replays or closes it.
    /// </summary>
    void Callback_BigWinClose(Ev.Animation.DialogEvent tEvent)
    {
        if (tEvent.message != "bigwin_close" || Singleton<SlotUserManager>.Instance._userData.canBoostBigWin != 2)
        {
            return;
        }
        GALMEZA.Dialog.BasicMessageBox.Show(
            new GALMEZA.Dialog.BasicMessageBoxInfo(
                headerText: "!!! GOT EXTRA BONUS !!!",
                bodyText: "Watch an ad for your big win",
                btns: new[]
                {
                    new GALMEZA.Dialog.ButtonEntryInfo("WATCH    AD", GALMEZA.Dialog.DialogResult.Yes),
                    new GALMEZA.Dialog.ButtonEntryInfo("NO", GALMEZA.Dialog.DialogResult.No),
                }
            ),
            callback: (r) =>
            {
                // The flag is reset before the answer is handled, so the offer appears once. "Yes"
                // opens the ad, whose close triggers the claim in Callback_CloseAds.
                Singleton<SlotUserManager>.Instance._userData.canBoostBigWin = 0;
                if (r == GALMEZA.Dialog.DialogResult.Yes)
                {
                    EventManager.QueueEvent(new Ev.Ads.OpenAdsEvent());
                }
                else
                {
                    EventManager.QueueEvent(new Ev.BigWin.CloseBigWin());
                }
            }
        );
    }

    void Callback_SuccessfulServerAds(Ev.ServerAds.SucessfulEvent tEvent)
    {
        if (tEvent.message == "GetBigWinBonusAds")
        {
            // int.Parse throws if the transaction id is not numeric text.
            adID = int.Parse(tEvent._result["transaction_watch_ads_id"].str);
        }
        else if (tEvent.message == "ClaimBigWinBonusAds")
        {
            // The sendcoin after the replayed dialog's close carries the claimed id.
            Singleton<SlotUserManager>.Instance._userData.bigWinAdID = adID;
            // The replayed big-win dialog shows the round's paid total.
            EventManager.QueueEvent(new Ev.BigWin.ReplayDialog(Singleton<SlotMachine>.Instance.slotMoneyTotalPaided, 0));
        }
    }

    void Callback_FailedServerAds(Ev.ServerAds.FailedEvent tEvent)
    {
        // A failed claim closes the big-win dialog instead of replaying it; a failed
        // GetBigWinBonusAds request is ignored, and adID keeps its old value.
        if (tEvent.message == "ClaimBigWinBonusAds")
        {
            EventManager.QueueEvent(new Ev.BigWin.CloseBigWin());
        }
    }

    void Callback_CloseAds(Ev.Ads.CloseAdsEvent tEvent)
    {
        // Every ad close sends a claim with the current adID, whichever ad was shown.
        EventManager.QueueEvent(new Ev.ServerAds.ConnectServerEvent("ClaimBigWinBonusAds", adID));
    }
}
