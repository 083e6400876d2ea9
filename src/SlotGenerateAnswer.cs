/*
 * Builds the symbol grid for one slot spin so that its score lands in a payout tier drawn
 * beforehand. InitSlotGenerateAnswer must run first: it reads the current scene's line, row and
 * column counts from SlotInfo, creates the SlotAnswerInfo grid and passes it to the
 * SlotCheckAnswer component. RollAnswerSlot then draws the target tier from SlotRand and calls
 * ReRollAnswerSlot. That method fills each cell from SlotRand, scores the grid through
 * SlotCheckAnswer and retries until CheckIsReroll accepts it. The accepted result goes out as a
 * queued OnFinishGenerateAnsEvent with points, free-spin count and payout flags.
 */
using UnityEngine;
using NLog;

public class SlotGenerateAnswer : MonoBehaviour
{
	private int _maxRow;
	private int _maxCoulmn;
	private int _amountOfNumber;
	/// <summary>
	/// Starts as the scene's max_line. Each RollAnswerSlot call replaces it with the requested line
	/// count, which CheckPayline then scores.
	/// </summary>
	private int _amountOfLine;
	/// <summary>
	/// Given to _slotCheckAns at init. CheckPayline receives only a line count, so it scores from
	/// the grid passed there.
	/// </summary>
	private SlotAnswerInfo _slotAnsInfo;
	private SlotRand _slotRand;
	/// <summary>
	/// Counts scatter symbols drawn in the current attempt. It is reset before each attempt, so
	/// counts never carry over between grids.
	/// </summary>
	private int _countScatter;
	private SlotCheckAnswer _slotCheckAns;
	/// <summary>
	/// The target tier, drawn once per RollAnswerSlot and kept through every reroll of that spin.
	/// </summary>
	private SlotRand.PayoutType _slotPayoutAns;
	private int _countReroll;

	private static readonly NLog.Logger _logger = LoggerFactory.GetLogger("SlotGenerateAnswer", LogLevel.Unassigned);

	/// <summary>
	/// Sets every field the roll uses, so it must run before RollAnswerSlot. The scene name in
	/// SlotMachine must match a scene_name in SlotInfo's data.
	/// </summary>
	public void InitSlotGenerateAnswer (int tAmountOfNumber)
	{
		JSONObject slotInfo = Singleton<SlotInfo>.Instance.GetSlotInfo (Singleton<SlotMachine>.Instance.currSceneName);
		this._amountOfLine = (int)(slotInfo["max_line"].n);
		this._maxRow = (int)(slotInfo["max_row"].n);
		this._maxCoulmn = (int)(slotInfo["max_col"].n);
		this._amountOfNumber = tAmountOfNumber;
		this._slotAnsInfo = new SlotAnswerInfo (_amountOfLine, _maxRow, _maxCoulmn);
		this._slotRand = GameObject.Find ("script--SlotRand").GetComponent<SlotRand> ();
		this._slotCheckAns = GameObject.Find ("script--CheckAnswer").GetComponent<SlotCheckAnswer> ();
		this._slotCheckAns.InitCheckAnswer(_amountOfLine, _amountOfNumber, _slotAnsInfo, _amountOfLine, _maxCoulmn, _maxRow);
        this._countScatter = 0;
        slotTestAnsCount = 0;
    }

 
	public void RollAnswerSlot(int tLine){
		this._amountOfLine = tLine;
		_logger.Trace("RollAnswerSlot :: " + tLine, NLog.MsgColor.green);
		this._countReroll = 0;
		// The tier is fixed before any grid exists, and grids are then generated until one fits
		// it.
		this._slotPayoutAns = _slotRand.GetPoolPayoutType (Singleton<SlotMachine>.Instance.currSceneName);
		Debug.LogError ("Slot Answer Type :: " + this._slotPayoutAns);
		ReRollAnswerSlot ();
		// Runs after the answer event has been queued, because ReRollAnswerSlot returns only once
		// a grid is accepted.
		Singleton<SlotMachine>.Instance.amountOfScatter = 0;
    }
    private int slotTestAnsCount = 0;
    /// <summary>
    /// Nothing calls this. On its first call it queues a fixed grid, after more than 200
    /// calls another fixed grid, and otherwise rerolls normally.
    /// </summary>
    private void TestAnswer()
    {
        Debug.LogError(" TestAnswer :: " + slotTestAnsCount);
        if (slotTestAnsCount == 0)
        {
            FixNumberOnSlot1();
            // The fixed grid goes through the same CheckPayline call as a random one, so the event
            // holds real points and flags for it.
            SlotCheckAnswer.SlotPayoutType tInfo = _slotCheckAns.CheckPayline(_amountOfLine);
            EventManager.QueueEvent(new SlotEvent.OnFinishGenerateAnsEvent(this._slotCheckAns._point, this._slotCheckAns._freespinCount, tInfo));
        }
        else if (slotTestAnsCount > 200)
        {
            FixNumberOnSlot2();
            SlotCheckAnswer.SlotPayoutType tInfo = _slotCheckAns.CheckPayline(_amountOfLine);
            Debug.Log("::::::: " + this._slotCheckAns._freespinCount);
            EventManager.QueueEvent(new SlotEvent.OnFinishGenerateAnsEvent(this._slotCheckAns._point, this._slotCheckAns._freespinCount, tInfo));
		}
        else
        {
            ReRollAnswerSlot();
        }
        slotTestAnsCount++;
    }
	/// <summary>
	/// Loops until CheckIsReroll accepts a grid, so a tier that can rarely be produced takes many
	/// attempts but no deeper stack. _countReroll counts the attempts.
	/// </summary>
	public void ReRollAnswerSlot(){
		SlotCheckAnswer.SlotPayoutType payoutInfo;
		do {
			this._countReroll ++;
			this._countScatter = 0;
			for (int i = 0; i < this._maxCoulmn; i++) {
				this.RandomNormalNumberOnSlot (i);
			}

			// After scoring, _point and _freespinCount on _slotCheckAns hold this attempt's
			// values, and the event reads them once the loop accepts the grid.
			payoutInfo = _slotCheckAns.CheckPayline (_amountOfLine);
		} while (CheckIsReroll (payoutInfo));
		this._slotAnsInfo.PrintSlotAnswerList ();
		EventManager.QueueEvent(new SlotEvent.OnFinishGenerateAnsEvent(this._slotCheckAns._point, this._slotCheckAns._freespinCount, payoutInfo));
	}

	/// <summary>
	/// Returns false, meaning keep the grid, only when the scored flags match _slotPayoutAns.
	/// Example: with target HIGH_PAYOUT and isPayoutHigh, isFreespin and isBonus all true, every
	/// inner case fails, so the grid is rerolled. If only isBonus is also true, the grid is kept.
	/// </summary>
	private bool CheckIsReroll(SlotCheckAnswer.SlotPayoutType payoutInfo){
		bool isReroll = true;

		if (this._slotPayoutAns == SlotRand.PayoutType.HIGH_PAYOUT && payoutInfo.isPayoutHigh) {
			if (payoutInfo.isFreespin == false && payoutInfo.isBonus == false) {
				isReroll = false;
			} else if (payoutInfo.isFreespin == false && payoutInfo.isBonus == true){
				isReroll = false;
			} else if (payoutInfo.isFreespin == true && payoutInfo.isBonus == false){
				isReroll = false;
			}
		}
		if (this._slotPayoutAns == SlotRand.PayoutType.LOW_PAYOUT && payoutInfo.isPayoutLow && !payoutInfo.isPayoutHigh ) {
			if (payoutInfo.isFreespin == false && payoutInfo.isBonus == false) {
				isReroll = false;
			} else if (payoutInfo.isFreespin == false && payoutInfo.isBonus == true){
				isReroll = false;
			} else if (payoutInfo.isFreespin == true && payoutInfo.isBonus == false){
				isReroll = false;
			}
		} 
		// No-payout needs every other flag clear, whereas high and low accept bonus or free spin
		// alone.
		if (this._slotPayoutAns == SlotRand.PayoutType.NO_PAYOUT && payoutInfo.isPayoutNo && !payoutInfo.isPayoutHigh && !payoutInfo.isPayoutLow
			&& !payoutInfo.isBonus && !payoutInfo.isFreespin) {
			isReroll = false;
		}
		return isReroll;
	}

	/// <summary>
	/// Fills rows 0 to _maxRow-1 of one column. _countScatter keeps counting across columns within
	/// an attempt, so on a 5-column grid the fifth and any later scatter drawn are redrawn from
	/// Random.Range.
	/// </summary>
	private void RandomNormalNumberOnSlot(int col){
		for (int i = 0; i < this._maxRow; i++) {
			int numRandom = _slotRand.RandomNo ();
			this._slotAnsInfo.SetAnswerList (col, i, numRandom);
			if (numRandom == _slotRand.ScatterIdx) {
				_countScatter ++;
                if (_countScatter >= _maxCoulmn)
                {
                    // Random.Range with int arguments excludes the upper bound, so this yields 1
                    // to _amountOfNumber.
                    numRandom = UnityEngine.Random.Range(1, _amountOfNumber + 1);
					this._slotAnsInfo.SetAnswerList (col, i, numRandom);
				}
			}
		}
	}

	public SlotAnswerInfo GetAnswerInfo(){
		return this._slotAnsInfo;
	}

	void OnGUI(){
	}

	/// <summary>
	/// Writes a fixed 5 by 3 grid, by column then row, whatever _maxCoulmn and _maxRow are.
	/// </summary>
	private void FixNumberOnSlot1(){
		this._slotAnsInfo.SetAnswerList (0, 0, 4);
		this._slotAnsInfo.SetAnswerList (1, 0, 1);
		this._slotAnsInfo.SetAnswerList (2, 0, 6);
		this._slotAnsInfo.SetAnswerList (3, 0, 1);
		this._slotAnsInfo.SetAnswerList (4, 0, 1);

		this._slotAnsInfo.SetAnswerList (0, 1, 8);
		this._slotAnsInfo.SetAnswerList (1, 1, 8);
		this._slotAnsInfo.SetAnswerList (2, 1, 8);
		this._slotAnsInfo.SetAnswerList (3, 1, 11);
		this._slotAnsInfo.SetAnswerList (4, 1, 8);

		this._slotAnsInfo.SetAnswerList (0, 2, 5);
		this._slotAnsInfo.SetAnswerList (1, 2, 8);
		this._slotAnsInfo.SetAnswerList (2, 2, 4);
		this._slotAnsInfo.SetAnswerList (3, 2, 4);
		this._slotAnsInfo.SetAnswerList (4, 2, 8);
	}

	/// <summary>
	/// Another fixed 5 by 3 grid, used by TestAnswer once its counter passes 200.
	/// </summary>
	private void FixNumberOnSlot2(){
		this._slotAnsInfo.SetAnswerList (0, 0, 9);
		this._slotAnsInfo.SetAnswerList (1, 0, 9);
		this._slotAnsInfo.SetAnswerList (2, 0, 9);
		this._slotAnsInfo.SetAnswerList (3, 0, 7);
		this._slotAnsInfo.SetAnswerList (4, 0, 2);

		this._slotAnsInfo.SetAnswerList (0, 1, 4);
		this._slotAnsInfo.SetAnswerList (1, 1, 3);
		this._slotAnsInfo.SetAnswerList (2, 1, 1);
		this._slotAnsInfo.SetAnswerList (3, 1, 8);
		this._slotAnsInfo.SetAnswerList (4, 1, 2);

		this._slotAnsInfo.SetAnswerList (0, 2, 5);
		this._slotAnsInfo.SetAnswerList (1, 2, 6);
		this._slotAnsInfo.SetAnswerList (2, 2, 2);
		this._slotAnsInfo.SetAnswerList (3, 2, 7);
		this._slotAnsInfo.SetAnswerList (4, 2, 5);
	}

	private void FixNumberOnSlot3(){
		this._slotAnsInfo.SetAnswerList (0, 0, 7);
		this._slotAnsInfo.SetAnswerList (1, 0, 7);
		this._slotAnsInfo.SetAnswerList (2, 0, 7);
		this._slotAnsInfo.SetAnswerList (3, 0, 6);
		this._slotAnsInfo.SetAnswerList (4, 0, 8);

		this._slotAnsInfo.SetAnswerList (0, 1, 2);
		this._slotAnsInfo.SetAnswerList (1, 1, 1);
		this._slotAnsInfo.SetAnswerList (2, 1, 1);
		this._slotAnsInfo.SetAnswerList (3, 1, 1);
		this._slotAnsInfo.SetAnswerList (4, 1, 4);

		this._slotAnsInfo.SetAnswerList (0, 2, 1);
		this._slotAnsInfo.SetAnswerList (1, 2, 3);
		this._slotAnsInfo.SetAnswerList (2, 2, 10);
		this._slotAnsInfo.SetAnswerList (3, 2, 7);
		this._slotAnsInfo.SetAnswerList (4, 2, 7);
	}
}
