/*
 * Loads the level table from the SMLevelInfo text resource into a dictionary keyed by level, and
 * uses it to keep an experience window for the shared user data's current slot level. The window's
 * lower bound is the current level row's paidedMoney and its upper bound is the next row's,
 * falling back to the current row when no next row exists. When a show-dialog event arrives,
 * slotExp is compared with the upper bound. On success slotLevel goes up by one, the window is
 * recomputed, a world is unlocked and level-up events are queued; otherwise a completion or fail
 * event is queued. The table must be loaded before either handler fires, because both index
 * _levelinfoList directly.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One row of the level table, filled from the JSON keys level, max_bet, paided_money, bonus, exp
/// and unlock_world.
/// </summary>
public class SlotLevelInfo{
	public int level = 0;
	public int paidedMoney = 0;
	public int bonus = 0;
	public string unlockWorld = string.Empty;
	public int maxBet = 0;
	public int exp = 0;
}

public class SlotLevelManger : MonoBehaviour {

	private static readonly NLog.Logger _logger = NLog.LoggerFactory.GetLogger("SlotLevelManger");

	private JSONObject _levelInfo;
	/// <summary>
	/// Both bounds stay at their previous values, 0 at first, while slotLevel is 0, because the
	/// setters skip level 0. With _maxExp at 0, CheckLevelUp's test slotExp &gt;= 0 passes for any
	/// non-negative exp, so a level-0 user reaches level 1 on the first check.
	/// </summary>
	private int _minExp = 0;
	private int _maxExp = 0;
	
	/// <summary>
	/// Created on the first parse and still null if the resource text was empty.
	/// </summary>
	private Dictionary<int, SlotLevelInfo> _levelinfoList;
	
	// Use this for initialization
	void Start () {
		loadLevelInfo();
	}	
	
	void OnEnable(){
		EventManager.AddListener<SlotLevelEvent.OnShowDialog> (CheckLevelUp);
		EventManager.AddListener<SlotUpperBarEvent.OnGetMinMaxBet> (SetSlotMinMaxExpForEvent);
	}
	
	void OnDisable(){
		EventManager.RemoveListener<SlotLevelEvent.OnShowDialog> (CheckLevelUp);
		EventManager.RemoveListener<SlotUpperBarEvent.OnGetMinMaxBet> (SetSlotMinMaxExpForEvent);
	}
	
	public void loadLevelInfo(){
		//load from resource SMLevelInfo
		TextAsset txt = Resources.Load("SMLevelInfo") as TextAsset;
		string content =txt.text ;
		
		
		if(string.IsNullOrEmpty(content)){
			Debug.Log("SlotMachine :: loadUserInfo :: no save data !!!!!");
		}else{
			_levelInfo = new JSONObject(content);
			ParseLevelInfo(_levelInfo);
			// The window is computed from the user level held by SlotUserManager at load time, so
			// that user data must already be present.
			SetSlotMinMaxExp();
		}
		
	}

	/// <summary>
	/// Example: at slotLevel 3 with rows 3 and 4, _minExp is row 3's paidedMoney and _maxExp is row
	/// 4's. At the last level in the table, both take row 3's value. Any level above 0 needs its
	/// own row, or the dictionary indexer throws.
	/// </summary>
	public void SetSlotMinMaxExp(){

		//Get SlotData Level
		//			 Min Level = 0
		//			 Max Level = 22
		//
		int slotLevel = Singleton<SlotUserManager>.Instance._userData.slotLevel;
		if(Singleton<SlotUserManager>.Instance._userData.slotLevel > 0){
			_minExp = _levelinfoList[slotLevel].paidedMoney;
			if(_levelinfoList.ContainsKey(slotLevel + 1)){
				_maxExp = _levelinfoList[slotLevel + 1].paidedMoney;
			}else{
				_maxExp = _levelinfoList[slotLevel].paidedMoney;
			}
		}
		
	}

	/// <summary>
	/// Performs the same computation as SetSlotMinMaxExp, then answers the upper bar with
	/// OnReturnMinMaxExp. At level 0 nothing is queued, so the requester gets no reply.
	/// </summary>
	public void SetSlotMinMaxExpForEvent(SlotUpperBarEvent.OnGetMinMaxBet tEvent){
		//Get SlotData Level
		//			 Min Level = 0
		//			 Max Level = 22
		//
		int slotLevel = Singleton<SlotUserManager>.Instance._userData.slotLevel;
		if(Singleton<SlotUserManager>.Instance._userData.slotLevel > 0){
			_minExp = _levelinfoList[slotLevel].paidedMoney;
			if(_levelinfoList.ContainsKey(slotLevel + 1)){
				_maxExp = _levelinfoList[slotLevel + 1].paidedMoney;
			}else{
				_maxExp = _levelinfoList[slotLevel].paidedMoney;
			}
			EventManager.QueueEvent(new SlotUpperBarEvent.OnReturnMinMaxExp(_minExp, _maxExp));
		}
		
	}
	
	private void ParseLevelInfo(JSONObject tlevelInfo){
		if(_levelinfoList == null){
			_levelinfoList = new Dictionary<int, SlotLevelInfo>();
		}

		// The loop below reads the _levelInfo field rather than the parameter. loadLevelInfo
		// assigns that field to the same object before calling.
		if(!string.IsNullOrEmpty(tlevelInfo.ToString()))
		{
			for(int i = 0; i < _levelInfo["level_infos"].list.Count; i++){
				var tLevelInfoJSON = _levelInfo["level_infos"].list[i];

				SlotLevelInfo tLevelSlot = new SlotLevelInfo();
				// JSON numbers are cast to int, so any fractional part is truncated.
				tLevelSlot.level = (int)tLevelInfoJSON["level"].n;
				tLevelSlot.maxBet = (int)tLevelInfoJSON["max_bet"].n;
				tLevelSlot.paidedMoney = (int)tLevelInfoJSON["paided_money"].n;
				tLevelSlot.bonus = (int)tLevelInfoJSON["bonus"].n;
				tLevelSlot.exp = (int)tLevelInfoJSON["exp"].n;
				tLevelSlot.unlockWorld = tLevelInfoJSON["unlock_world"].str;

				_levelinfoList.AddOrReplace(tLevelSlot.level, tLevelSlot);
			}
		}
	}
	
	/// <summary>
	/// Raises at most one level per event, even when slotExp passes several thresholds. The next
	/// threshold is only tested on a later event.
	/// </summary>
	private void CheckLevelUp(SlotLevelEvent.OnShowDialog tEvent){
		//	check user level
		//	if level < 22
		//		check user exp
		//		if exp >= _maxExp
		//		Set Early  data

		if(Singleton<SlotUserManager>.Instance._userData.slotLevel < Const.kMAX_LEVEL){
			_logger.Trace("CheckLevelUp :: Exp = "+ Singleton<SlotUserManager>.Instance._userData.slotExp + " Max Exp :: " + _maxExp);
			
			if(Singleton<SlotUserManager>.Instance._userData.slotExp >= _maxExp){
				_logger.Info("LEVEL UP", NLog.MsgColor.red);
				// The increment must come before SetSlotMinMaxExp and the row lookups, so that the
				// window and the reported max bet, bonus and world all belong to the new level.
				Singleton<SlotUserManager>.Instance._userData.slotLevel ++;
				
				SetSlotMinMaxExp();
				
				EventManager.QueueEvent(new SlotEvent.OnSetBetValueFromLevelUpEvent());
				
				int maxbetValue = _levelinfoList[Singleton<SlotUserManager>.Instance._userData.slotLevel].maxBet;
				int bonusValue = _levelinfoList[Singleton<SlotUserManager>.Instance._userData.slotLevel].bonus;
				string worldName = _levelinfoList[Singleton<SlotUserManager>.Instance._userData.slotLevel].unlockWorld;
				
				// The unlock flag is written to the user data before the success event is queued.
				UpdateUserUnlockWorld(worldName);
				


				EventManager.QueueEvent(new SlotLevelEvent.OnSlotLevelUpSetText());
				EventManager.QueueEvent(new SlotLevelUpEvent.OnSucessfullLevelUp(maxbetValue, bonusValue, worldName));
			}else{
				_logger.Info("NO LEVEL UP", NLog.MsgColor.red);
				EventManager.QueueEvent(new SlotLevelEvent.OnCompleteShowDialog());
			}
		}else{
			_logger.Trace("CheckLevelUp :: MAX LEVEL");
			
			// At or above the maximum level, the current row's values are still reported, so that
			// row must exist.
			int maxbetValue = _levelinfoList[Singleton<SlotUserManager>.Instance._userData.slotLevel].maxBet;
			int bonusValue = _levelinfoList[Singleton<SlotUserManager>.Instance._userData.slotLevel].bonus;
			EventManager.QueueEvent(new SlotLevelUpEvent.OnFailLevelUp(maxbetValue, bonusValue));
		}
	}
	
	/// <summary>
	/// Maps a lower-cased world name to its index; note that blit is 4 and western is 5. Names that
	/// match no case, including an empty one, log an error, and the index stays -1, so no flag is
	/// set. tName must not be null, because ToLower is called on it.
	/// </summary>
	private void UpdateUserUnlockWorld(string tName){
		
		string worldName = tName.ToLower();
		int worldIndex = -1;
		
		switch (worldName) {
		case "burnout":
			worldIndex = 1;
			break;
		case "africa":
			worldIndex = 2;
			break;
		case "wizard":
			worldIndex = 3;
			break;
		case "western":
			worldIndex = 5;
			break;
		case "ninja":
			worldIndex = 6;
			break;
		case "zombie":
			worldIndex = 7;
			break;
		case "blit":
			worldIndex = 4;
			break;
		default:
			Debug.LogError("Level Not Found :: " + tName);
			break;
		}
		
		if(worldIndex > 0){
			// The dictionary indexer adds the key or overwrites it, so repeated unlocks are
			// harmless.
			Singleton<SlotUserManager>.Instance._userData.isUnlockWorld[worldIndex] =  true;
		}
	}
}
