/*
 * Keeps two texts current: total bet is read from SlotUserManager at Start and on each
 * OnSetTotalBet event, while total win shows "0" at Start and then the value each OnSetTotalWin
 * event carries.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotTotalBetAndWinManager : MonoBehaviour {
	[SerializeField]
	private Text totalBet;
	[SerializeField]
	private Text totalWin;
	// Use this for initialization
	void Start () 
	{
		Debug.Log("SlotTotalBetAndWinManager");
		SetTotalBet();
		SetTotalWin();
	}
	
	void Update () 
	{
		
	}
	void OnEnable()
	{
	   EventManager.AddListener<SlotInfoEvent.OnSetTotalBet>(SetTotalBetForEvent);
	   EventManager.AddListener<SlotInfoEvent.OnSetTotalWin>(SetTotalWinForEvent);
	}
	
 


	void OnDisable()
	{
	  EventManager.RemoveListener<SlotInfoEvent.OnSetTotalBet>(SetTotalBetForEvent);
	  EventManager.RemoveListener<SlotInfoEvent.OnSetTotalWin>(SetTotalWinForEvent);
	}
	
	
	private void SetTotalBetForEvent(SlotInfoEvent.OnSetTotalBet tEvent)
	{
		SetTotalBet();
	}
	
	private void SetTotalWinForEvent(SlotInfoEvent.OnSetTotalWin tEvent)
	{
		// Uses default formatting, unlike the bet text, so no digit grouping appears here.
		this.totalWin.text = tEvent._totalWin.ToString();
	}
	
	private void SetTotalBet()
	{
		double totalBet = Singleton<SlotUserManager>.Instance.GetSlotTotalBet();
		// The "N" format adds group separators and two decimals for the current culture, e.g.
		// 1234.5 becomes "1,234.50" in en-US.
		this.totalBet.text = totalBet.ToString("N");
	}
	

	
	private void SetTotalWin()
	{
		this.totalWin.text = "0";
	}
	
	
}
