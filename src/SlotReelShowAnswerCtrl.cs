/*
 * Runs the steps after the reels stop, each started by the event the previous step queues. A stop
 * event saves the payout flags and opens the level-up dialog, then the five-of-a-kind dialog, then
 * a money update when the win is positive; a zero win goes straight to the free-spin check. The
 * free-spin check starts free spins, shows the free-spin end dialog, or moves on to bonus and coin
 * sending, and a finished money update leads to the big-win check. _payoutInfo and _isFreeSpinEnd
 * carry state between these handlers, and ResetSlotSetting either starts the next automatic spin
 * or gives the controls back to the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlotReelShowAnswerCtrl : MonoBehaviour 
{
	private SlotCheckAnswer _slotCheckAns;
	private int _maxLine;
	private double _amountBet;
	private int _amountLine;
	private  SlotCheckAnswer.SlotPayoutType   _payoutInfo;
	
	private SlotReelCoinCtrl _slotReelCoin;
	private SlotReelAniamateLineController _slotReelLine;
	private bool _isFreeSpinEnd;
	private static readonly NLog.Logger _logger = NLog.LoggerFactory.GetLogger("SlotReelShowAnswerCtrl");
	private bool isSendCoin;

	private AudioSource sfxBigWin;
	private AudioSource sfxScatter;
	private AudioSource sfxBonus;
	private void Start () 
	{
		
		 // These lookups need the named scene objects; GameObject.Find returns null for a missing
		 // one and the GetComponent call then throws.
		 _slotCheckAns = GameObject.Find("script--CheckAnswer").GetComponent<SlotCheckAnswer>();
		 _slotReelCoin = GameObject.Find("script--SlotReelCoin").GetComponent<SlotReelCoinCtrl>();
		 _slotReelLine = GameObject.Find("script--AnimateLineCtrl").GetComponent<SlotReelAniamateLineController>();
		 // Reads line, row and column counts for the current scene's slot as JSON numbers, cast to
		 // int by truncation.
		 JSONObject info =Singleton<SlotInfo>.Instance.GetSlotInfo(Singleton<SlotMachine>.Instance.currSceneName);
		 _maxLine = (int)info["max_line"].n;
		 int maxRow = (int)info["max_row"].n;
		 int maxCol = (int)info["max_col"].n;
		 InitSlotReelShowAnswerCtrl(maxRow,maxCol);
	}

	void OnEnable()
	{
		EventManager.AddListener<SlotEvent.OnStopSpinReelEvent>(OnCompleteSpinSlot);
		EventManager.AddListener<SlotLevelEvent.OnCompleteShowDialog>(OnFiveKindActive);
		EventManager.AddListener<SlotFiveKindEvent.OnCompleteShowDialog>(OnShowAnsLine);
		EventManager.AddListener<SlotFreeSpinEvent.OnFreeSpinEndEvent>(OnFreeSpinEndActive);
		EventManager.AddListener<SlotEvent.OnCompleteShowFastLineEvent>(OnFreeSpinActive);
		EventManager.AddListener<SlotEvent.OnCompleteShowLineBonusEvent>(OnCompleteBonusGame);
		EventManager.AddListener<SlotFreeSpinEvent.OnFreeSpinBeginFinishEvent>(OnFinishFreeSpinBegin);
		EventManager.AddListener<SlotFreeSpinEvent.OnFreeSpinEndDialogFinishEvent>(OnFinshFreeSpinEndFinish);
		EventManager.AddListener<SlotReelCoinEvent.OnFinishSendCoinEvent>(OnFinishSendMoneyToSever);
		EventManager.AddListener<SlotReelCoinEvent.OnFinishUpdateMoney>(OnFinishupdateMoneyAndWin);
	}

	void OnDisable()
	{
		EventManager.RemoveListener<SlotEvent.OnStopSpinReelEvent>(OnCompleteSpinSlot);
		EventManager.RemoveListener<SlotLevelEvent.OnCompleteShowDialog>(OnFiveKindActive);
		EventManager.RemoveListener<SlotFiveKindEvent.OnCompleteShowDialog>(OnShowAnsLine);
		EventManager.RemoveListener<SlotFreeSpinEvent.OnFreeSpinEndEvent>(OnFreeSpinEndActive);
		EventManager.RemoveListener<SlotEvent.OnCompleteShowFastLineEvent>(OnFreeSpinActive);
		EventManager.RemoveListener<SlotEvent.OnCompleteShowLineBonusEvent>(OnCompleteBonusGame);
		EventManager.RemoveListener<SlotFreeSpinEvent.OnFreeSpinBeginFinishEvent>(OnFinishFreeSpinBegin);
		EventManager.RemoveListener<SlotFreeSpinEvent.OnFreeSpinEndDialogFinishEvent>(OnFinshFreeSpinEndFinish);
		EventManager.RemoveListener<SlotReelCoinEvent.OnFinishSendCoinEvent>(OnFinishSendMoneyToSever);
		EventManager.RemoveListener<SlotReelCoinEvent.OnFinishUpdateMoney>(OnFinishupdateMoneyAndWin);
		
		
	}
	
	public void InitSlotReelShowAnswerCtrl(int maxRow,int maxCol)
	{
		
		// Falls back to another object name when called before Start has set the field; _maxLine
		// is only set by Start.
		if(_slotReelLine == null)
		{
			_slotReelLine = GameObject.Find("AnimateLineCtrl").GetComponent<SlotReelAniamateLineController>();
		}
		_slotReelLine.InitReelAnimateLine(maxRow,maxCol,_maxLine);
	}
	
	public void SetBetAndLine(double amountBet,int amountLine)
	{
		this._amountBet = amountBet;
		this._amountLine = amountLine;
	}

	private void OnCompleteSpinSlot(SlotEvent.OnStopSpinReelEvent events)
	{
		// Saved for the later free-spin, bonus and big-win branches, which all read these flags.
		this._payoutInfo = events._payoutInfo;
		OnLevelUPActive();
	}

	private void OnLevelUPActive()
	{
		Debug.Log("OnLevelUPActive");
		EventManager.QueueEvent(new SlotLevelEvent.OnShowDialog());
	}

	private void OnFiveKindActive(SlotLevelEvent.OnCompleteShowDialog events)
	{
		_logger.Info("OnFiveKindActive");
		int line = Singleton<SlotUserManager>.Instance.GetSlotLine();
		EventManager.QueueEvent(new SlotFiveKindEvent.OnShowDialog(line));
	}
	private void OnShowAnsLine(SlotFiveKindEvent.OnCompleteShowDialog events)
	{
		_logger.Info("OnShowAnsLine :: "+Singleton<SlotMachine>.Instance.slotWin);
		// A positive win goes through the money update, whose finish event leads to CheckBigwin;
		// otherwise the free-spin check runs directly, passing null as the unused event.
		if(Singleton<SlotMachine>.Instance.slotWin > 0)
		{
			EventManager.QueueEvent(new SlotReelCoinEvent.OnUpdateMoney());
		}
		else
		{
			OnFreeSpinActive(null);
		}
	}
	

	private void OnFreeSpinActive(SlotEvent.OnCompleteShowFastLineEvent events)
	{
		_logger.Info("OnFreeSpinActive");
		// A new free-spin award is checked first, then the end of free spins, and only then bonus
		// and coin sending.
		if(_payoutInfo.isFreespin )
		{
			_logger.Trace("Start FreeSpin",NLog.MsgColor.blue);
			StartCoroutine(ShowFreeSpinBegin());	
		}
		else if(_isFreeSpinEnd)
		{
			_logger.Trace("End FreeSpin",NLog.MsgColor.blue);
			EventManager.QueueEvent(new SlotFreeSpinEvent.OnFreeSpinEndDialogEvent());
			
		}
		else
		{
			OnBonusGameActive();
		}
	}

	IEnumerator ShowFreeSpinBegin()
	{
		
		     // Cleared at the start so a new free-spin run isn't treated as ending; the scatter
		     // animation plays for one second before the begin event is queued, and
		     // OnFinishFreeSpinBegin turns it off.
		     _isFreeSpinEnd = false;
			if(sfxScatter)
			{
				sfxScatter.Play();
			}
			_slotReelLine.AnimateScatterAnswerBy(true);
			yield return new WaitForSeconds(1);
		

		  EventManager.QueueEvent(new SlotFreeSpinEvent.OnFreeSpinBeginEvent());
	}

	private void OnFinishFreeSpinBegin(SlotFreeSpinEvent.OnFreeSpinBeginFinishEvent events)
	{
		_logger.Info("OnFinishFreeSpinBegin :: ResetSlotSetting");
		 _slotReelLine.AnimateScatterAnswerBy(false);
		ResetSlotSetting(0.5f);
	}

	private void OnFinshFreeSpinEndFinish(SlotFreeSpinEvent.OnFreeSpinEndDialogFinishEvent events)
	{
		 _logger.Info("OnFinshFreeSpinEndFinish :: ResetSlotSetting");
		
		ResetSlotSetting(0.5f);
		// Cleared right after the reset, which only schedules the next spin after a delay, so the
		// next round isn't seen as a free-spin end.
		_isFreeSpinEnd = false;
	}

	private void OnBonusGameActive()
	{
		// Bonus wins show the bonus line; a pure no-payout result sends coins and resets after 1.5
		// seconds; every other case sends coins and resets after 0.5 seconds.
		if(_payoutInfo.isBonus)
		{
			if(sfxBonus)
			{
				sfxBonus.Play();
			}
			_slotReelLine.ShowLineEndGameForBonusGame();
		}
		else if(_payoutInfo.isPayoutNo && !_payoutInfo.isBonus && !_payoutInfo.isFreespin
				&& !_payoutInfo.isPayoutHigh && !_payoutInfo.isPayoutLow && !_isFreeSpinEnd)
		{
			 _logger.Info("ResetSlotSetting");
			_logger.Info("OnShowAnsLine :: OnSendCoinEvent");
			
			// Only this branch sets the flag; OnFinishSendMoneyToSever clears it.
			isSendCoin = true;
			
			EventManager.QueueEvent(new SlotReelCoinEvent.OnSendCoinEvent(){});
			ResetSlotSetting(1.5f);
		}

		else
		{
			_logger.Info("ResetSlotSetting");
			EventManager.QueueEvent(new SlotReelCoinEvent.OnSendCoinEvent());
			ResetSlotSetting(0.5f);
		}
	}
		
		

	private void OnCompleteBonusGame(SlotEvent.OnCompleteShowLineBonusEvent events)
	{
		 
		 SlotDialog.ShowBonusGameBeginDialog(OnFinishBeginDialogBonusGame);
	 
	}

	private void OnFinishBeginDialogBonusGame()
	{
		Singleton<SlotMachine>.Instance.IsBackFromMinigame = true;
		EventManager.QueueEvent(new SlotEvent.OnStopAllLineAnimation());
		string currSceneName = Singleton<SlotMachine>.Instance.currSceneName;
		// For example, a current scene named Reef loads the scene BonusGame_Reef.
		string bonusSceneName = "BonusGame_"+currSceneName;
		Loading.Load(bonusSceneName);
	}
		

	private void OnFinishupdateMoneyAndWin(SlotReelCoinEvent.OnFinishUpdateMoney tEv)
	{
		CheckBigwin();
	}


	private void CheckBigwin()
	{
		double totalBet = Singleton<SlotUserManager>.Instance.GetSlotTotalBet();
		_logger.Trace("CheckBigwin :: "+Singleton<SlotMachine>.Instance.slotWin ,NLog.MsgColor.red);
		if(Singleton<SlotMachine>.Instance.slotWin > 0 )
		{
			// The result is truncated to int; for example, slotWin 500, bet 10 and total bet 1000
			// give 5, which counts as a big win.
			int weight = (int)(Singleton<SlotMachine>.Instance.slotWin * Singleton<SlotUserManager>.Instance.GetSlotBet() / totalBet);
			if(weight >= 5)
			{
				if(sfxBigWin)
				{
					sfxBigWin.Play();
				}
				
				_logger.Trace("ShowBigWinDialog ");
				SlotDialog.ShowBigWinDialog(Singleton<SlotMachine>.Instance.slotMoneyTotalPaided,
				                            Singleton<SlotUserManager>.Instance._userData.canBoostBigWin,OnCompleteBigwin);
			}		
			else
			{
				
				_logger.Trace("NO BIGWIN ");
				OnCompleteBigwin();
			}
		}
		
	}
	private void OnFreeSpinEndActive(SlotFreeSpinEvent.OnFreeSpinEndEvent events)
	{
		this._isFreeSpinEnd = true;
	}

	private void OnCompleteBigwin()
	{
		
		
		// Normal spins split on auto spins: with some left, lines show in the fast version and
		// nothing is reset here; with none, all lines show, coins are sent and controls reset
		// after 1.5 seconds. Free-spin and bonus results always show fast lines and send coins.
		if(!_payoutInfo.isFreespin  && !_payoutInfo.isBonus  )
		{
			if(Singleton<SlotMachine>.Instance.slotAutoSpinCount >0)
			{
				_logger.Trace("OnCompleteBigwin :: 1",NLog.MsgColor.blue);
				_slotReelLine.ShowLineEndGameFastVersion();
				// The last free spin ends in OnFreeSpinActive's end dialog, which sends nothing.
				if(_isFreeSpinEnd) EventManager.QueueEvent(new SlotReelCoinEvent.OnSendCoinEvent());
			}
			else 
			{
				
				 _logger.Trace("OnCompleteBigwin :: 2",NLog.MsgColor.blue);
				_slotReelLine.ShowAllLineNormalVersion();
				if(_isFreeSpinEnd)
				{
					// The end dialog waits one second, so the line display can start first.
					StartCoroutine(ShowFreeSpinEndDialogWithDelay(1.0f));
				}
				EventManager.QueueEvent(new SlotReelCoinEvent.OnSendCoinEvent());
				ResetSlotSetting(1.5f);
			}
			
		}
		else
		{
			 _logger.Trace("OnCompleteBigwin :: 3",NLog.MsgColor.blue);
			_slotReelLine.ShowLineEndGameFastVersion();
			EventManager.QueueEvent(new SlotReelCoinEvent.OnSendCoinEvent());
		}
	
	}


	

	IEnumerator ShowFreeSpinEndDialogWithDelay(float delay = 1.0f)
	{
		yield return  new WaitForSeconds(delay);
		EventManager.QueueEvent(new SlotFreeSpinEvent.OnFreeSpinEndDialogEvent());
	}


	/// <summary>
	/// Counts are checked again after the wait because they may change during it; with none left,
	/// ResetSlotSetting takes its branch that gives the controls back.
	/// </summary>
	IEnumerator SpinSlotWithDelay(float delay = 1.3f ) 
	{
		yield return new WaitForSeconds(delay);
		if(Singleton<SlotMachine>.Instance.slotAutoSpinCount <= 0 && Singleton<SlotMachine>.Instance.freeSpin <= 0) { ResetSlotSetting(); yield break; }
		_logger.Info("Active OnSpinReelActiveEvent",NLog.MsgColor.blue );
		EventManager.QueueEvent(new SlotEvent.OnSpinReelByAutoSpinEvent());
	}


	


	/// <summary>
	/// isSendCoin is cleared only when the send finishes after the no-payout branch set it.
	/// </summary>
	private void OnFinishSendMoneyToSever(SlotReelCoinEvent.OnFinishSendCoinEvent events)
	{
		if(isSendCoin)
		{
			isSendCoin = false;
		}
	}


	/// <summary>
	/// Auto spins take priority, then remaining free spins; both start a delayed spin. For example,
	/// 0 auto spins and 3 free spins spin again after the delay, while 0 and 0 hide the stop
	/// button, show the spin button and activate both bars.
	/// </summary>
	private void ResetSlotSetting(float delay = 0.5f)
	{
		if(Singleton<SlotMachine>.Instance.slotAutoSpinCount <= 0)
		{
			if(Singleton<SlotMachine>.Instance.freeSpin > 0)
			{
				StartCoroutine(SpinSlotWithDelay(delay));
				return;
			}
			EventManager.QueueEvent(new SlotBarEvent.OnSetActiveStopButton(false));
			EventManager.QueueEvent(new SlotBarEvent.OnSetActiveSpinButton(true));
			EventManager.QueueEvent(new SlotEvent.OnActiveLowerBarEvent());
			EventManager.QueueEvent(new SlotEvent.OnActiveUpperBarEvent());
			
		}
		else
		{
			StartCoroutine(SpinSlotWithDelay(delay));
		}
		
	}

	/// <summary>
	/// Each child sound is optional; missing ones stay null and every Play call is guarded.
	/// </summary>
	private void InitSound()
	{
		Transform _soundCont = transform.Find("SoundObjs");
		
		MapSound(_soundCont.Find("sfxBigWin"),ref sfxBigWin);
		
		MapSound(_soundCont.Find("sfxScatter"),ref sfxScatter);
		MapSound(_soundCont.Find("sfxBonus"),ref sfxBonus);
		
	}

	private void MapSound(Transform soundCont,ref AudioSource player)
	{
		if(soundCont)
		{
			var sfx = soundCont.GetComponent<AudioSource>();
			if(sfx)
			{
				player = sfx;
			}
		}
	}
	
	
}
