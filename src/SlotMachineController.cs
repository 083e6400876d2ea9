/*
 * Drives one slot-machine screen: it tracks the chosen bet and line count, lets the player step
 * through both while the machine is idle, and starts spins. A spin stores the coin balance in the
 * shared SlotMachine, clears the last win, passes bet and lines to the answer display and queues a
 * spend event carrying the line count. A private state enum gates input: the bet, line and lobby
 * handlers act only in the two idle states, while the auto-spin and max-lines paths switch to
 * SLOT_PLAY. SlotReelInfo holds equal-length per-column reel arrays with resettable defaults.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SlotMachineController : MonoBehaviour
{
    /// <summary>
    /// The bet and the line count multiply into the displayed total bet; both stay zero until the
    /// handlers below change them.
    /// </summary>
    private int amountOfLine;
    private double amountOfBet;

    [SerializeField]
    private int maxLine;
    [SerializeField]
    private int maxBet;

    [SerializeField]
    private Text winTextMesh;
    [SerializeField]
    private Text totalBetTextMesh;

    [SerializeField]
    private GameObject[] lowerBtnDeactiveList;

    [SerializeField]
    private GameObject barAutoSpinObj;

    [SerializeField]
    private int maxColumn;

    [SerializeField]
    private int maxRow;

    private SlotStateController _stateSlot = SlotStateController.SLOT_IDLE;

    private bool isHoldSpinBtn = false;

    private int _autoSpinCount = 0;

    /// <summary>
    /// countBet indexes _listOfBet and cycles from 1 to countMaxBet, so the bet buttons never reach
    /// index 0.
    /// </summary>
    private int countBet = 0;
    private int countMaxBet = 0;

    private string sceneName;

    private float[] _listOfBet;
    private Dictionary<double, int> _listofBetCount;

    private SlotMachineEngine _slotEngine;
    private SlotReelShowAnswerCtrl _slotReelShowAns;
    private SlotReelAniamateLineController _slotAnimeLine;
    private SlotReelBonusGameController _slotBonus;

    // sound
    private AudioSource sfxWinSymblos1;
    private AudioSource sfxWinSymblos2;
    private AudioSource sfxWinSymblos3;
    private AudioSource sfxClickForward;
    private AudioSource sfxClickForward2;
    private AudioSource sfxClickBackward;
    private AudioSource sfxScatter;
    private AudioSource sfxWild;
    private AudioSource sfxBonus;
    private AudioSource sfxBonusIntro;
    private AudioSource sfxBigWin;
    private AudioSource sfxMegaWin;
    private AudioSource sfxLevelUp;

    void Start()
    {
		Debug.Log ("SlotMachineController :: OnStart");
        Debug.LogError("Bet ::" + amountOfBet + "  Line :: " + amountOfLine);
        SetTextTotalBet();
    }

    private void AddAllEventManager()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    private void OnButtonDown()
    {
        // Auto-spin starts only while the spin button is held in an idle state. OnAutoSpinDown
        // sets SLOT_PLAY at once, so further presses are ignored until the state returns to idle.
        if (isHoldSpinBtn)
        {
            if (_stateSlot == SlotMachineController.SlotStateController.SLOT_IDLE || _stateSlot == SlotMachineController.SlotStateController.SLOT_IDLE_SHOW_LINE)
            {
                StartCoroutine(OnAutoSpinDown());
            }
        }
    }

    private void OnButtonUP()
    {
        
    }

    float countTime = 1f;

    private void OnSpinEventActive(SlotEvent.OnSpinReelActiveEvent events)
    {
        OnSpinActive();
    }

    private bool OnSpinActive()
    {
        Debug.LogError("---------- OnSpinActive ----------------------");
        _slotAnimeLine.HideShowAnswer();
        // The paid total is reset and the pre-spin coin balance is captured before the spend event
        // is queued, so slotMoneyBeforeSpin holds the balance from before this spin.
        Singleton<SlotMachine>.Instance.slotMoneyTotalPaided = 0;
        _slotReelShowAns.SetBetAndLine(amountOfBet, amountOfLine);
        Singleton<SlotMachine>.Instance.slotMoneyBeforeSpin = Singleton<SlotUserManager>.Instance._userData.coin;
        resetAutoSpin();
        Singleton<SlotMachine>.Instance.slotWin = 0;
        SetWinText();
        // The event carries only the line count; the bet was handed to _slotReelShowAns above.
        EventManager.QueueEvent(new SlotReelCoinEvent.CalculateSpendMoney(amountOfLine));
        Debug.Log("amountOfBet :: " + amountOfBet + " amountOfLine :: " + amountOfLine);
        return true;
    }

    private void resetAutoSpin()
    {
    }

    private void OnMaxLinesActive()
    {
        // Works only from SLOT_IDLE, not SLOT_IDLE_SHOW_LINE. It sets the line count to maxLine,
        // updates the total and moves to SLOT_PLAY, which then blocks the bet, line and lobby
        // handlers.
        if (_stateSlot == SlotMachineController.SlotStateController.SLOT_IDLE)
        {
            Singleton<SlotMachine>.Instance.slotMoneyBeforeSpin = Singleton<SlotUserManager>.Instance._userData.coin;
            amountOfLine = maxLine;
            SetTextTotalBet();
            _stateSlot = SlotMachineController.SlotStateController.SLOT_PLAY;
        }
    }

    private void OnStopAutoSpinActive()
    {
        Singleton<SlotMachine>.Instance.slotAutoSpinCount = 0;
    }


    private void OnButtonPress()
    {
    }

    private void OnButtonAutoFire()
    {
    }

    private void ResetAutoSpinButton()
    {
        isHoldSpinBtn = false;
        countTime = 1;
    }

    private IEnumerator OnAutoSpinDown()
    {
        // The state is set before the wait, so a second press during the 0.4 s delay fails the
        // idle check in OnButtonDown and cannot start another coroutine.
        _stateSlot = SlotStateController.SLOT_PLAY;
        ResetAutoSpinButton();
        yield return new WaitForSeconds(.4f);
        OnSpinActive();
    }

    private void OnButtonUPAutoSpin()
    {
    }

    private void SetListOfBetIDX()
    {
        if(_listOfBet == null)
            _listOfBet = new float[13];

		// Index 0 repeats 0.1 because the bet buttons cycle countBet from 1; index 12 holds the
		// top bet of 100.
		_listOfBet[0] = 0.1f;
        _listOfBet[1] = 0.1f;
        _listOfBet[2] = 0.25f;
        _listOfBet[3] = 0.50f;
        _listOfBet[4] = 1.0f;
        _listOfBet[5] = 2.0f;
        _listOfBet[6] = 5.0f;
        _listOfBet[7] = 10.0f;
        _listOfBet[8] = 15.0f;
        _listOfBet[9] = 20.0f;
        _listOfBet[10] = 25.0f;
        _listOfBet[11] = 50.0f;
        _listOfBet[12] = 100.0f;

		// The keys are float literals widened to double, so 0.10f becomes about 0.100000001490116
		// and GetCountByBet matches only bets taken from the same float values, such as entries of
		// _listOfBet. A second call throws on the duplicate keys.
		if(_listofBetCount == null)
			_listofBetCount = new Dictionary<double, int>();

		_listofBetCount.Add (0.10f, 1);
		_listofBetCount.Add (0.25f, 2);
		_listofBetCount.Add (0.50f, 3);
		_listofBetCount.Add (1f, 4);
		_listofBetCount.Add (2f, 5);
		_listofBetCount.Add (5f, 6);
		_listofBetCount.Add (10f, 7);
		_listofBetCount.Add (15f, 8);
		_listofBetCount.Add (20f, 9);
		_listofBetCount.Add (25f, 10);
		_listofBetCount.Add (50f, 11);
		_listofBetCount.Add (100f, 12);
    }

    /// <summary>
    /// There is no bounds check: idx must be 0..12, and SetListOfBetIDX must have built the list
    /// first.
    /// </summary>
    private float GetMaxBetByIdx(int idx)
    {
		return _listOfBet[idx];
    }

	private int GetCountByBet(double bet)
	{
		// A bet that is not in the map returns 1, the count given to the lowest bet.
		if(_listofBetCount.ContainsKey(bet) )
			return _listofBetCount[bet];
		return 1;
	}

    private void OnBetDownActive()
    {
        if (_stateSlot == SlotMachineController.SlotStateController.SLOT_IDLE || _stateSlot == SlotMachineController.SlotStateController.SLOT_IDLE_SHOW_LINE)
        {
			// Steps down and wraps from 1 to countMaxBet. With countMaxBet at 12, a bet of 0.1 at
			// index 1 becomes 100 at index 12.
			countBet--;
            if (countBet < 1)
				countBet = countMaxBet;

			amountOfBet = GetMaxBetByIdx(countBet);
            
			Debug.Log("Amount Of Bet :: " + amountOfBet + " Count Bet :: " + countBet + " : max " + countMaxBet);
            SetTextTotalBet();

        }
    }

    private void OnBetUPActive()
    {
        if (_stateSlot == SlotMachineController.SlotStateController.SLOT_IDLE || _stateSlot == SlotMachineController.SlotStateController.SLOT_IDLE_SHOW_LINE)
        {
			// Wraps past countMaxBet back to 1, so 100 at index 12 returns to 0.1.
			countBet++;
			if(countBet > countMaxBet)
				countBet =1;
			
			amountOfBet = GetMaxBetByIdx(countBet);
			
			Debug.Log("Amount Of Bet :: " + amountOfBet + " Count Bet :: " + countBet + " : max " + countMaxBet);
			SetTextTotalBet();
        }
    }

    private void OnLineDownActive()
    {
        if (_stateSlot == SlotMachineController.SlotStateController.SLOT_IDLE || _stateSlot == SlotMachineController.SlotStateController.SLOT_IDLE_SHOW_LINE)
        {
			// Wraps below 1 to maxLine, then the payline preview is redrawn. With maxLine at 20,
			// one line steps to 20.
			amountOfLine--;
            if (amountOfLine < 1)
                amountOfLine = maxLine;

			SetTextTotalBet();
			_slotAnimeLine.ShowLineByAmountLine(amountOfLine);

        }

    }

    private void OnLineUPActive()
    {
        if (_stateSlot == SlotMachineController.SlotStateController.SLOT_IDLE || _stateSlot == SlotMachineController.SlotStateController.SLOT_IDLE_SHOW_LINE)
        {
            // Clears SLOT_IDLE_SHOW_LINE back to SLOT_IDLE before changing lines; OnLineDownActive
            // leaves the state as it is.
            _stateSlot = SlotMachineController.SlotStateController.SLOT_IDLE;
			amountOfLine++;
			if(amountOfLine > maxLine)
				amountOfLine = 1;

			SetTextTotalBet();
			_slotAnimeLine.ShowLineByAmountLine(amountOfLine);
        }
    }

    private void OnLobbyActive()
    {
		if (_stateSlot == SlotMachineController.SlotStateController.SLOT_IDLE || _stateSlot == SlotMachineController.SlotStateController.SLOT_IDLE_SHOW_LINE)
		{
			Application.LoadLevel("tempMainMenu");
		}
    }

    private void SetTextTotalBet()
    {
        // With a bet of 0.25 on 20 lines the total is 5, which ToString("N") shows as 5.00 with
        // the current culture's separators.
        double total = amountOfBet * amountOfLine;
        totalBetTextMesh.text = total.ToString("N");
    }

    private void SetWinText()
    {
        winTextMesh.text = Singleton<SlotMachine>.Instance.slotWin.ToString("N");
    }

    private enum SlotStateController
    {
        SLOT_IDLE ,
        SLOT_IDLE_SHOW_LINE,
        SLOT_PLAY,
        SLOT_SIOP,
        SLOT_BEFORE_BONUS_GAME,
        SLOT_BONUS_GAME ,
        SLOT_AFTER_BONUS_GAME ,

        SLOT_BEFORE_FREESPIN ,
        SLOT_FREESPIN ,
        SLOT_AFTER_FREESPIN ,
    }

    private void InitSound()
    {
        // Expects a child named SoundObjs. Find returns null when it is missing, and each
        // soundObj.Find below would then throw.
        Transform soundObj = transform.Find("SoundObjs");
        MapSound(soundObj.Find("sfxWinSymblos1"), ref sfxWinSymblos1);
        MapSound(soundObj.Find("sfxWinSymblos2"), ref sfxWinSymblos2);
        MapSound(soundObj.Find("sfxWinSymblos3"), ref sfxWinSymblos3);
        MapSound(soundObj.Find("sfxClickForward"), ref sfxClickForward);
        MapSound(soundObj.Find("sfxClickForward2"), ref sfxClickForward2);
        MapSound(soundObj.Find("sfxClickBackward"), ref sfxClickBackward);
        MapSound(soundObj.Find("sfxScatter"), ref sfxScatter);
        MapSound(soundObj.Find("sfxWild"), ref sfxWild);
        MapSound(soundObj.Find("sfxBonus"), ref sfxBonus);
        MapSound(soundObj.Find("sfxBonusIntro"), ref sfxBonusIntro);
        MapSound(soundObj.Find("sfxBigWin"), ref sfxBigWin);
        MapSound(soundObj.Find("sfxMegaWin"), ref sfxMegaWin);
        MapSound(soundObj.Find("sfxLevelUp"), ref sfxLevelUp);
    }

    private void MapSound(Transform soundCont, ref AudioSource player)
    {
        // Unity's bool conversion treats a missing or destroyed object as false, so a missing
        // child or AudioSource leaves player unchanged instead of setting it to null.
        if (soundCont)
        {
            AudioSource snd = soundCont.GetComponent<AudioSource>();
            if (snd)
            {
                player = snd;
            }
        }
    }
}
/// <summary>
/// Parallel per-column arrays: index i in each array describes reel column i, and all four are
/// sized to maxColumn.
/// </summary>
internal class SlotReelInfo
{
	public GameObject[] slotReelList; // slotreel object
	public bool[] slotReelActive; // mark active 1-5 to spin
	public float[] slotSpeed; // speed of this material
	public int[] slotCountSpin; // count delay of material to start the next material
	/// <summary>
	/// The constructor overwrites this default of 5.
	/// </summary>
	public int _maxColumn = 5;

	public SlotReelInfo(int maxColumn)
	{
		_maxColumn = maxColumn;
		slotReelList = new GameObject[_maxColumn];
		slotReelActive = new bool[_maxColumn];
		slotSpeed = new float[_maxColumn];
		slotCountSpin = new int[_maxColumn];

		for (int i = 0; i < _maxColumn; i++)
		{
			slotSpeed[i] = -4000;
			slotReelActive[i] = false;
			slotCountSpin[i] = 0;
		}
	}

	/// <summary>
	/// Restores the defaults the constructor sets and leaves slotReelList untouched; if one default
	/// changes, both loops must change together.
	/// </summary>
	public void ResetValue()
	{
		for (int i = 0; i < _maxColumn; i++)
		{
			slotSpeed[i] = -4000;
			slotReelActive[i] = false;
			slotCountSpin[i] = 0;
		}
	}

}
