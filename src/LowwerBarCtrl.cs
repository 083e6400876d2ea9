/*
 * Drives the slot screen's lower bar: line and bet selectors, spin, max-line spin, auto spin and
 * stop. Start reads the saved line and bet, the scene's max line and the level's max bet, then
 * builds the fixed bet ladder used for stepping. Button handlers write the new value to
 * SlotUserManager and queue events so other listeners recompute the total bet or redraw lines. The
 * isSpin flag is set when a spin starts and cleared by the OnActiveLowerBarEvent handler or by
 * stop; it blocks repeated spin clicks and gates the auto-spin button swap in Update.
 */
using DG.Tweening;
using GALMEZA.Audio;
using NLog;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LowwerBarCtrl : MonoBehaviour 
{
    private static readonly NLog.Logger _logger = LoggerFactory.GetLogger ("LowwerBarCtrl",LogLevel.Unassigned);

    [SerializeField]
    private Text lineText;

    [SerializeField]
    private Text betText;

    GameObject payTableObj;

    [SerializeField]
    GameObject waitingBar;

	[SerializeField]
	RectTransform waittingPos;

	[SerializeField]
	RectTransform waittingHidePos;

    /// <summary>
    /// Upper bound from the level info; it must equal one of the ladder values, because it is used
    /// as a key into _listofBetCount.
    /// </summary>
    double maxBet;

    int maxLine;

    /// <summary>
    /// Index of maxBet in _listOfBet; the bet arrows wrap at this index, so stepping only lands on
    /// indexes 0 to maxBetIdx.
    /// </summary>
    int maxBetIdx;

    bool isSpin;

    bool isActiveAutoSpin;

    [SerializeField]
    Button[] lowwerBarBtn;

    /// <summary>
    /// Bet ladder and its reverse lookup from bet value to index; both are filled by
    /// SetListOfBetIDX and must stay in step.
    /// </summary>
    double[] _listOfBet;
    Dictionary<double, int> _listofBetCount;

    void Start () 
	{
        int currLine = Singleton<SlotUserManager>.Instance.GetSlotLine();
        lineText.text = currLine.ToString();

        double currBet = Singleton<SlotUserManager>.Instance.GetSlotBet();
            betText.text = currBet.ToString();

        JSONObject jObjSlotInfo = Singleton<SlotInfo>.Instance.GetSlotInfo(Singleton<SlotMachine>.Instance.currSceneName);
            maxLine = (int)jObjSlotInfo["max_line"].n;

        JSONObject jObjLevelInfo = Singleton<SlotInfo>.Instance.GetLevelInfoByLevel(Singleton<SlotUserManager>.Instance._userData.slotLevel);
            maxBet = jObjLevelInfo["max_bet"].n;
        SetListOfBetIDX();
        // Throws KeyNotFoundException if the level's max_bet is not one of the ladder values.
        maxBetIdx = _listofBetCount[maxBet];

        // Passing null works because the handler ignores its argument; it slides the waiting bar
        // to its hidden position and clears the spin flags.
        SetisActiveAllButton(null);

        _logger.Info("Max Bet :: " + maxBet, MsgColor.blue);
        isSpin = false;
        isActiveAutoSpin = false;

	}

    void Update () 
    {
        if (isSpin) 
        {
            // Only while a spin is under way: on the first frame the auto-spin count is positive,
            // the spin button is swapped for the stop button, and isActiveAutoSpin keeps this from
            // repeating until SetisActiveAllButton clears it.
            if (Singleton<SlotMachine>.Instance.slotAutoSpinCount > 0 && !isActiveAutoSpin)
            {
                EventManager.QueueEvent (new SlotBarEvent.OnSetActiveStopButton (true));
                EventManager.QueueEvent (new SlotBarEvent.OnSetActiveSpinButton (false));
                isActiveAutoSpin = true;
            }
        }
    }

    void OnEnable () 
    {
        // Each listener added here is removed in OnDisable with the same handler, so a disabled
        // bar receives none of these events.
        EventManager.AddListener<SlotEvent.OnDisableInteracableLowerBar> (DisableInteracableAllButton);
		EventManager.AddListener<SlotEvent.OnEnableInteracableLowerBar> (EnableInteracableAllButton);
        EventManager.AddListener<SlotEvent.OnActiveLowerBarEvent> (SetisActiveAllButton);
        EventManager.AddListener<SlotEvent.OnDeactiveLowerBarEvent> (DisableAllButton);

        EventManager.AddListener <SlotEvent.OnSpinReelByAutoSpinEvent> (OnActiveAutoSpin);
		EventManager.AddListener<SlotEvent.OnClickSpinEvent> (OnActiveClickSpin);

        EventManager.AddListener<SlotBarEvent.OnTriggerAutoSpinButton> (OnAutoSpinFull);
        EventManager.AddListener<SlotEvent.OnSetBetValueFromLevelUpEvent> (SetBetValueFromLevel);
    }

    void OnDisable () 
    {
        EventManager.RemoveListener<SlotEvent.OnDisableInteracableLowerBar> (DisableInteracableAllButton);
        EventManager.RemoveListener<SlotEvent.OnEnableInteracableLowerBar> (EnableInteracableAllButton);
        EventManager.RemoveListener<SlotEvent.OnActiveLowerBarEvent> (SetisActiveAllButton);
        EventManager.RemoveListener<SlotEvent.OnDeactiveLowerBarEvent> (DisableAllButton);

        EventManager.RemoveListener <SlotEvent.OnSpinReelByAutoSpinEvent> (OnActiveAutoSpin);
		EventManager.RemoveListener<SlotEvent.OnClickSpinEvent> (OnActiveClickSpin);

        EventManager.RemoveListener<SlotBarEvent.OnTriggerAutoSpinButton> (OnAutoSpinFull);
        EventManager.RemoveListener<SlotEvent.OnSetBetValueFromLevelUpEvent> (SetBetValueFromLevel);
    }

    public void OnAutoSpinFull (SlotBarEvent.OnTriggerAutoSpinButton tEvent)
    {
        // Only seeds the count when none is pending, so pressing again during auto spin leaves the
        // current count unchanged.
        if (Singleton<SlotMachine> .Instance.slotAutoSpinCount <= 0) 
        {
            GALMEZA.Audio.AudioManager.Instance.PlaySound ("Sound/auto_spin", "SFX", Singleton<OptionData>.Instance._data.sfxVol);
            Singleton<SlotMachine> .Instance.slotAutoSpinCount = 555555;

        }
        Debug.LogError ("Auto Spin");
    }

	void OnActiveClickSpin (SlotEvent.OnClickSpinEvent tEvent)
	{
		OnClickSpin ();
	}

    public void OnClickLineUp () 
    {
        int currLine = Singleton<SlotUserManager>.Instance.GetSlotLine();
        currLine++;

        if (currLine > maxLine) 
        {
            currLine = 1;
        }

        Singleton<SlotUserManager>.Instance.SetSlotLine (currLine);
        EventManager.QueueEvent (new SlotInfoEvent.OnSetTotalBet());

        EventManager.QueueEvent (new SlotEvent.OnShowLineByAmount(currLine));
        lineText.text = (currLine).ToString();

        Helper.SFX.ClickSound ();
    }

    public void OnClickLineDown () 
    {
        int currLine = Singleton<SlotUserManager>.Instance.GetSlotLine();
        currLine--;

        if (currLine <= 0) 
        {
            currLine = maxLine;
        }

        Singleton<SlotUserManager>.Instance.SetSlotLine (currLine);
        EventManager.QueueEvent (new SlotInfoEvent.OnSetTotalBet());

        EventManager.QueueEvent (new SlotEvent.OnShowLineByAmount(currLine));
        lineText.text = (currLine).ToString();

        Helper.SFX.ClickSound ();
    }

    /// <summary>
    /// The current bet must be a ladder value or the lookup throws. Stepping down from index 0
    /// wraps to maxBetIdx; with max_bet 50 (index 9), bet 1 becomes 50.
    /// </summary>
    public void OnClickBetDown () 
    {
        double currBet = Singleton<SlotUserManager>.Instance.GetSlotBet();
         _logger.Trace("OnClickBetDown :: " + currBet);
        int Idx = _listofBetCount[currBet];
        Idx--;
        if (Idx < 0) 
        {
            Idx = maxBetIdx;
        }
        currBet = _listOfBet[Idx];

        Singleton<SlotUserManager>.Instance.SetSlotBet (currBet);
        EventManager.QueueEvent (new SlotInfoEvent.OnSetTotalBet());

        _logger.Trace("OnClickBetDown :: " + currBet + " idx ::" + Idx);
        betText.text = (currBet).ToString();

        Helper.SFX.ClickSound ();
    }

    /// <summary>
    /// Stepping up past maxBetIdx wraps to 0; with max_bet 50, bet 50 (index 9) becomes 1, and a
    /// saved bet of 70 (index 10) also lands on 1.
    /// </summary>
    public void OnClickBetUp () 
    {
        double currBet = Singleton<SlotUserManager>.Instance.GetSlotBet();
        _logger.Trace("OnClickBetUp :: " + currBet);
        int Idx = _listofBetCount[currBet];
        Idx++;
        if (Idx > maxBetIdx) 
        {
            Idx = 0;
        }
        currBet = _listOfBet[Idx];
        
        _logger.Trace("OnClickBetUp :: " + currBet + " idx ::" + Idx);
        Singleton<SlotUserManager>.Instance.SetSlotBet (currBet);
        EventManager.QueueEvent (new SlotInfoEvent.OnSetTotalBet());
        betText.text = (currBet).ToString();

        Helper.SFX.ClickSound ();
    }

    public void OnClickPayTable () 
    {
        EventManager.QueueEvent (new SlotBarEvent.OnOpenPayTable());

        Helper.SFX.ClickSound ();
    }

    /// <summary>
    /// Runs for each auto-spin reel request and does not check isSpin. When the player can afford
    /// the spin it covers the bar with the waiting bar, deactivates the upper bar, marks the spin
    /// and queues OnSpinReelActiveEvent; otherwise it opens the out-of-coin dialog.
    /// </summary>
    public void OnActiveAutoSpin (SlotEvent.OnSpinReelByAutoSpinEvent tEvent) 
    {
        if (!CheckIsOutofCoin ()) 
        {
            DisableAllButton(null);
            EventManager.QueueEvent (new SlotEvent.OnDeactiveUpperBarEvent (false));

            isSpin = true;
            
            var currLine = Singleton<SlotUserManager>.Instance.GetSlotLine();
            Singleton<SlotUserManager>.Instance.SetSlotLine (currLine);
            lineText.text = (currLine).ToString();

            EventManager.QueueEvent (new SlotEvent.OnSpinReelActiveEvent ());
        } 
        else 
        {
            SlotDialog.ShowDialogOutOfCoin (OnFinishOutOfCoin);
            _logger.Error("OUT OF COIN !!!!!");
            Helper.SFX.ClickSound ();
        }
    }

    /// <summary>
    /// Out-of-coin dialog callback: shows the spin button instead of stop and reactivates both
    /// bars; the queued OnActiveLowerBarEvent runs SetisActiveAllButton once more.
    /// </summary>
    public void OnFinishOutOfCoin ()
    {
        SetisActiveAllButton (null);

        EventManager.QueueEvent (new SlotBarEvent.OnSetActiveStopButton(false));
        EventManager.QueueEvent (new SlotBarEvent.OnSetActiveSpinButton(true));

        EventManager.QueueEvent (new SlotEvent.OnActiveUpperBarEvent());
        EventManager.QueueEvent (new SlotEvent.OnActiveLowerBarEvent());
    }

    public void OnClickSpin () 
    {
        // Ignores clicks while a spin is in progress; isSpin is cleared only by
        // SetisActiveAllButton or OnClickStop.
        if (isSpin) return;

        _logger.Error("OnClickSpin !!!!!");
        if (!CheckIsOutofCoin ()) 
        {
            DisableAllButton(null);
            EventManager.QueueEvent (new SlotEvent.OnDeactiveUpperBarEvent (false));

            isSpin = true;
            
            var currLine = Singleton<SlotUserManager>.Instance.GetSlotLine();
            Singleton<SlotUserManager>.Instance.SetSlotLine (currLine);
            lineText.text = (currLine).ToString();

			EventManager.QueueEvent (new SlotEvent.OnSpinReelActiveEvent ());
        } 
        else 
        {
            SlotDialog.ShowDialogOutOfCoin (OnFinishOutOfCoin);
            _logger.Error("OUT OF COIN !!!!!");
        }
    }

    /// <summary>
    /// Sets the line count to maxLine and spins at once, queuing OnSetTotalBet before the spin
    /// event as the line buttons do. The click sound plays even when out of coin.
    /// </summary>
    public void OnClickMaxLine () 
    {
        Helper.SFX.ClickSound ();
        if (!CheckIsOutofCoin ()) 
        {
            DisableAllButton(null);
            EventManager.QueueEvent (new SlotEvent.OnDeactiveUpperBarEvent (false));

            var currLine = maxLine;
            Singleton<SlotUserManager>.Instance.SetSlotLine (currLine);
            lineText.text = (currLine).ToString();
            isSpin = true;

            EventManager.QueueEvent (new SlotInfoEvent.OnSetTotalBet());

            EventManager.QueueEvent (new SlotEvent.OnSpinReelActiveEvent ());
        } 
        else 
        {
            SlotDialog.ShowDialogOutOfCoin (OnFinishOutOfCoin);
            _logger.Error("OUT OF COIN !!!!!");
        }
    }

	/// <summary>
	/// Clears the auto-spin count and isSpin, so OnClickSpin accepts the next click.
	/// </summary>
	public void OnClickStop ()
	{
        Singleton<SlotMachine>.Instance.slotAutoSpinCount = 0;
        isSpin = false;
        
        Helper.SFX.ClickSound ();
	}

    private void OnSetMaxBet ()
    {
        maxBet = 0;
    }

    /// <summary>
    /// Leaves the buttons themselves alone: it shows the waiting bar and slides it to waittingPos's
    /// local y over 0.2 seconds.
    /// </summary>
    void DisableAllButton (SlotEvent.OnDeactiveLowerBarEvent tEvent)
    {
		waitingBar.SetActive (true);
		waitingBar.transform.DOLocalMoveY (waittingPos.localPosition.y , 0.2f);
    }

	void DisableInteracableAllButton (SlotEvent.OnDisableInteracableLowerBar tEvent) 
	{
		// Only buttons whose GameObject is active are changed; inactive ones keep their
		// interactable state.
		for (int i = 0; i < lowwerBarBtn.Length; i++) 
		{
			if (lowwerBarBtn [i].gameObject.IsActive ()) 
			{
				lowwerBarBtn [i].interactable = false;

			}
		}
	}

	void EnableInteracableAllButton (SlotEvent.OnEnableInteracableLowerBar tEvent) 
	{
		for (int i = 0; i < lowwerBarBtn.Length; i++) 
		{
			if (lowwerBarBtn [i].gameObject.IsActive ()) 
			{
				lowwerBarBtn [i].interactable = true;

			}
		}
	}

    /// <summary>
    /// Keeps the waiting bar active but slides it to waittingHidePos over 0.2 seconds, and clears
    /// both spin flags so spin clicks and the Update swap work again.
    /// </summary>
    void SetisActiveAllButton (SlotEvent.OnActiveLowerBarEvent tEvent)
    {
        waitingBar.SetActive (true);

        waitingBar.transform.DOLocalMoveY (waittingHidePos.localPosition.y , 0.2f);
        isSpin = false;
        isActiveAutoSpin = false;

    }

    public bool CheckIsOutofCoin ()
    {
        double currTotalBet = Singleton<SlotUserManager>.Instance.GetSlotTotalBet();
        int freeSpin = Singleton<SlotMachine>.Instance.freeSpin;
        _logger.Trace("CheckIsOutofCoin :: " + Singleton<SlotUserManager>.Instance._userData.coin + " TotalBet :: " + currTotalBet + " freespin :: " + freeSpin);

        // Out of coin only when coins are below the total bet and no free spins remain; with 40
        // coins, total bet 50 and 2 free spins, the spin still goes ahead.
        if (Singleton<SlotUserManager>.Instance._userData.coin < currTotalBet && freeSpin <= 0) 
        {
            _logger.Trace("OUT OF COIN");
            return true;
        }

        return false;
    }

    /// <summary>
    /// Rereads max_bet for the current level; as in Start, it must be a ladder entry. The current
    /// bet is not clamped to the new cap.
    /// </summary>
    void SetBetValueFromLevel (SlotEvent.OnSetBetValueFromLevelUpEvent events) 
    {
        maxBet = Singleton<SlotInfo>.Instance.GetLevelInfoByLevel(Singleton<SlotUserManager>.Instance._userData.slotLevel)["max_bet"].n;
        maxBetIdx = _listofBetCount[maxBet];
    }

    /// <summary>
    /// Fills a ladder of 13 bets and their indexes. Dictionary.Add throws on a duplicate key, so
    /// this must run only once per instance, as Start does.
    /// </summary>
    void SetListOfBetIDX () 
    {
        if (_listOfBet == null) 
        {
            _listOfBet = new double[13];
        }

        _listOfBet[0] = 1;
        _listOfBet[1] = 3;
        _listOfBet[2] = 5;
        _listOfBet[3] = 8;
        _listOfBet[4] = 10;
        _listOfBet[5] = 15;
        _listOfBet[6] = 20;
        _listOfBet[7] = 25;
        _listOfBet[8] = 40;
        _listOfBet[9] = 50;
        _listOfBet[10] = 70;
        _listOfBet[11] = 90;
        _listOfBet[12] = 100;


        if (_listofBetCount == null) 
        {
            _listofBetCount = new Dictionary<double, int> ();
        }

        _listofBetCount.Add(1, 0);
        _listofBetCount.Add(3, 1);
        _listofBetCount.Add(5, 2);
        _listofBetCount.Add(8, 3);
        _listofBetCount.Add(10, 4);
        _listofBetCount.Add(15, 5);
        _listofBetCount.Add(20, 6);
        _listofBetCount.Add(25, 7);
        _listofBetCount.Add(40, 8);
        _listofBetCount.Add(50, 9);
        _listofBetCount.Add(70, 10);
        _listofBetCount.Add(90, 11);
        _listofBetCount.Add(100, 12);
        
    }

    void ShowLowwerBar () 
    {

    }

    void HideLowwerBar () 
    {

    }
}
