/*
 * Drives the daily bonus dialog and its countdown bar. DateTime.MinValue in
 * dailyBonusRemainDateTime means the bonus is available; any other value is the time it opens
 * again, counted down each frame by SetTextTimer. Clicking the bonus button queues a request whose
 * success opens the dialog, and spinning queues a claim. The dialog closes only after both the
 * spin animation's end event fills in the digits and the claim succeeds, in either order, which
 * Update detects through isSpinEnd and isClaimed.
 */
using UnityEngine;
using System.Collections;
using GALMEZA.Dialog;
using NLog;

public class SMDailyBonus : MonoBehaviour {

	[SerializeField]
	private GameObject dialogDailyBonus;

	[SerializeField]
	private UnityEngine.UI.Text[] numberText;

	[SerializeField]
	private UnityEngine.UI.Button spinBtn;

	[SerializeField]
	private GameObject enjoyNextTimeText;

	[SerializeField]
	private GameObject waitSyncDataText;

	/* PUBLIC DAILYBONUS TIMER */
	[SerializeField]
	private UnityEngine.UI.Button dailyBonusBtn;

	[SerializeField]
	private GameObject dailyBonusTimeBarObj;

	[SerializeField]
	private UnityEngine.UI.Text dailyBonusTimeBarText;

	/// <summary>
	/// Set by SetDailyBonus and OnSucessClaimDailyBonus respectively; Update clears both once both
	/// are true.
	/// </summary>
	private bool isSpinEnd = false;
	private bool isClaimed = false;

	System.DateTime currentDate;
	System.DateTime bonusDate;
	System.TimeSpan timeLeft;
	string timeText;
	bool isShowTimer = false;
	int checkDateTime;

	private NLog.Logger _logger = LoggerFactory.GetLogger("SMDailyBonus", LogLevel.Unassigned);

	void Start () {

		_logger.Trace( "Start --> " + Singleton<SlotUserManager>.Instance._userData.dailyBonusRemainDateTime );
		// Equality with MinValue decides whether the button starts usable or the timer bar shows
		// instead.
		int _date_check = System.DateTime.Compare ( Singleton<SlotUserManager>.Instance._userData.dailyBonusRemainDateTime , System.DateTime.MinValue );

		if( _date_check == 0 ){
			this.dailyBonusBtn.interactable = true;
			this.dailyBonusTimeBarObj.SetActive (false);
		}else{
			this.dailyBonusBtn.interactable = false;
			this.dailyBonusTimeBarObj.SetActive (true);
		}

		isShowTimer = false;
	}

	void Update () {

		// Runs once per spin-and-claim pair because both flags are cleared immediately.
		if( isSpinEnd && isClaimed ){
			isSpinEnd = false;
			isClaimed = false;

			isShowTimer = true;


			waitSyncDataText.SetActive(false);
		
			enjoyNextTimeText.SetActive(true);

			StartCoroutine( OnCloseDailyBonus() );
		}

		// Runs every frame, so the countdown text and the reset at the deadline need no separate
		// timer.
		SetTextTimer ();

	}

	/// <summary>
	/// Clears the five digits before showing the dialog so an earlier result is not visible.
	/// </summary>
	private void OnFinisGetDailyBonus( SlotDailyBonusEvent.OnSucessfullDailyBonus tEvent ){
		_logger.Trace( "OnFinisGetDailyBonus "  );
		BasicWaitDialog.CloseActiveDialog();
		ResetDailyBonusSlot();
		this.dialogDailyBonus.SetActive (true);
		this.spinBtn.interactable = true;
	}



	private void SetTextTimer(){

		checkDateTime = System.DateTime.Compare ( Singleton<SlotUserManager>.Instance._userData.dailyBonusRemainDateTime , System.DateTime.MinValue );
		
		// With the sentinel set there is nothing to count down.
		if( checkDateTime == 0 ){
			return;
		}
		
		currentDate = System.DateTime.UtcNow;
		
		bonusDate = Singleton<SlotUserManager>.Instance._userData.dailyBonusRemainDateTime;
		
		// Now minus the target time, negative before the deadline, so each part is shown as an
		// absolute value; target 10:00:00 and now 08:30:15 give -01:29:45, shown as 01:29:45. Only
		// the Hours part is used, so whole days are not shown.
		timeLeft = currentDate.Subtract( bonusDate );
		
		timeText = string.Format( "{0:D2}:{1:D2}:{2:D2}" , Mathf.Abs(timeLeft.Hours), Mathf.Abs(timeLeft.Minutes), Mathf.Abs(timeLeft.Seconds) );
		
		this.dailyBonusTimeBarText.text = "SPECIAL BONUS IN    " + timeText;

		checkDateTime = System.DateTime.Compare ( currentDate , Singleton<SlotUserManager>.Instance._userData.dailyBonusRemainDateTime );

		// At or past the deadline the sentinel is restored and the button re-enabled, so the next
		// frame returns early.
		if( checkDateTime >= 0 ){
				Singleton<SlotUserManager>.Instance._userData.dailyBonusRemainDateTime = System.DateTime.MinValue;
				this.ResetDailyBonusSlot();
				this.dailyBonusBtn.interactable = true;
				this.dailyBonusTimeBarObj.SetActive (false);
		}
	
	}

	void OnEnable () {
		EventManager.AddListener<Ev.Animation.DialogEvent>(OnSimpleEvent);
		EventManager.AddListener<SlotDailyBonusEvent.OnSucessfullCalimDailyBonus>( OnSucessClaimDailyBonus );
		EventManager.AddListener<SlotDailyBonusEvent.OnSucessfullDailyBonus>( OnFinisGetDailyBonus );
	}
	
	void OnDisable () {
		EventManager.RemoveListener<Ev.Animation.DialogEvent>(OnSimpleEvent);
		EventManager.RemoveListener<SlotDailyBonusEvent.OnSucessfullCalimDailyBonus>( OnSucessClaimDailyBonus );
		EventManager.RemoveListener<SlotDailyBonusEvent.OnSucessfullDailyBonus>( OnFinisGetDailyBonus );
	}

	public void OnClickCloseDailyBonus(){
		Helper.SFX.ClickSound();
		dialogDailyBonus.SetActive(false);
	}

	public void OnClickDailyBonus(){
		Helper.SFX.ClickSound();
		EventManager.QueueEvent ( new SlotDailyBonusEvent.OnGetDailyBonus ( Singleton<SlotUserManager>.Instance._userData.usernameCode ,Singleton<SlotUserManager>.Instance._userData.sessionKey ) );
		BasicWaitDialog.Show("Loading ...");
	}

	public void OnClickSpinDailyBonus(){
		Helper.SFX.ClickSound();
		this.spinBtn.interactable = false;
		this.enjoyNextTimeText.SetActive(false);
		this.waitSyncDataText.SetActive(false);
		// The outcome arrives as OnSucessfullCalimDailyBonus.
		EventManager.QueueEvent ( new SlotDailyBonusEvent.OnClaimDailyBonus ( Singleton<SlotUserManager>.Instance._userData.usernameCode ,Singleton<SlotUserManager>.Instance._userData.sessionKey ) );

	}

	private void ResetDailyBonusSlot(){
		this.numberText[0].text = "0";
		this.numberText[1].text = "0";
		this.numberText[2].text = "0";
		this.numberText[3].text = "0";
		this.numberText[4].text = "0";
		this.enjoyNextTimeText.SetActive(false);
		this.waitSyncDataText.SetActive(false);
		this.isSpinEnd = false;
		this.isClaimed = false;
	}

	private void SetDailyBonus(){

		waitSyncDataText.SetActive(true);

		int _id = Singleton<SlotUserManager>.Instance._userData.dailyBonus_quantity_id;

		// Splits dailyBonus_quantity_id into five decimal digits: 12345 gives 1,2,3,4,5 and 4500
		// gives 0,4,5,0,0; a value of 100000 or more puts all leading digits in the first slot, so
		// 123456 shows 12 there.
		int digit = _id / 10000;

		this.numberText[0].text = digit.ToString();

		digit = _id % 10000 / 1000;

		this.numberText[1].text = digit.ToString();

		digit = _id % 10000 % 1000 / 100;

		this.numberText[2].text = digit.ToString();

		digit = _id % 10000 % 1000 % 100 / 10;

		this.numberText[3].text = digit.ToString();

		digit = _id % 10000 % 1000 % 100 % 10;

		this.numberText[4].text = digit.ToString();

		this.isSpinEnd = true;
	}

	private void OnSucessClaimDailyBonus( SlotDailyBonusEvent.OnSucessfullCalimDailyBonus tEvent ){

		this.isClaimed = true;

		// From here SetTextTimer shows the countdown whenever dailyBonusRemainDateTime is not
		// MinValue.
		this.dailyBonusBtn.interactable = false;
		this.dailyBonusTimeBarObj.SetActive (true);
	}

	IEnumerator OnCloseDailyBonus(){
		// One-second pause before the dialog hides.
		yield return new WaitForSeconds (1.0f);
		this.dialogDailyBonus.SetActive (false);
	}

	private void OnSimpleEvent(Ev.Animation.DialogEvent ev)
	{
		// Only this animation message ends the spin; other dialog events are ignored.
		if (ev.message == "daily_bonus_spin_end")
		{
			SetDailyBonus();
		}
	}


}
