/*
 * Serializable per-user state reached through SlotUserManager: identity, slot level and
 * experience, coin balance, per-world dictionaries for unlocks, bets, lines and free spins, bonus
 * amounts, and timestamps. The constructor gives every value type a default and creates every
 * dictionary, but leaves logInBonusJson, newsURL and promotionURL null. SlotDataClearInfo resets
 * identity, progress, coins, boostBonus and the seven dictionaries. The daily bonus fields, the
 * login-ads boost and its timestamps, the JSON strings, canBoostBigWin, bigWinAdID and the daily
 * quest data keep their values. SlotLevelManger reads slotLevel and slotExp and writes slotLevel
 * and isUnlockWorld. PrintInfo logs a subset for tracing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class SlotUserData{
	
	private static readonly NLog.Logger _logger = NLog.LoggerFactory.GetLogger("SlotUserData");
	
	public string 			usernameCode;
	public string 			sessionKey;
	
	//Level slot
	public int 				slotLevel;
	public double			slotExp;
	public string 			fbID;
	public double 			coin;
	public string			fileID;
	
	public string 			fbName;
	public string 			userName;
	//level unlockWorld
	public Dictionary<int, bool>		isUnlockWorld;
	public Dictionary<int, double>		betList;
	public Dictionary<int, int>		lineList;
	public Dictionary<int, int>		freespinList;
	public Dictionary<string, int>		sceneNameList;
	public Dictionary<int, int>		freespinTotalList;
	public Dictionary<int, double>		freespinTotalWinList;

	public string 			newsURL;
	public string 			promotionURL;

	public double 			dailyBonusRemain;
	public DateTime			dailyBonusRemainDateTime;

	//transaction 
	public int				dailyBonus_item_id;
	public int				dailyBonus_quantity_id;
	public int				dailyBonus_transaction_id;

	public double 			boostBonus;
	public double 			boostBonusLogInAds;
	public DateTime			boostBonusLogInAdsTimeStamp;
	public DateTime			boostLogInAdsTimeStamp;
	public string 			logInBonusJson;
	public string 			logInAdsBonusJson;
	public int				canBoostBigWin;
	public int				bigWinAdID;

	private SlotDailyQuestData	slotDQData;
	
	public SlotUserData(){
		usernameCode = string.Empty;
		sessionKey = string.Empty;
		
		slotLevel = 0;
		slotExp = 0d;
		fbID= string.Empty;
		coin = 0;
		fileID = string.Empty;
		
		fbName = string.Empty;
		userName = string.Empty;
		
		dailyBonusRemain = 0;
		dailyBonus_item_id = 0;
		dailyBonus_quantity_id = 0;
		dailyBonus_transaction_id = 0;
		
		// Starts at 1 here, but SlotDataClearInfo sets it to 0.
		boostBonus = 1;
		boostBonusLogInAds = 1;
		boostBonusLogInAdsTimeStamp = DateTime.MinValue;
		boostLogInAdsTimeStamp = DateTime.MinValue;
		
		bigWinAdID = 0;
		
		logInAdsBonusJson = string.Empty;
		
		dailyBonusRemainDateTime = DateTime.MinValue;
		
		isUnlockWorld = new Dictionary<int, bool>();
		betList = new Dictionary<int, double>();
		lineList = new Dictionary<int, int>();
		sceneNameList = new Dictionary<string, int>();
		freespinList = new Dictionary<int, int>();
		freespinTotalList = new Dictionary<int, int>();
		freespinTotalWinList = new Dictionary<int, double>();
		
		canBoostBigWin = 0;

		slotDQData = new SlotDailyQuestData();
	}
	
	public void SlotDataClearInfo(){
		usernameCode = string.Empty;
		sessionKey = string.Empty;
		
		slotLevel = 0;
		slotExp = 0d;
		fbID = string.Empty;
		coin = 0d;
		fileID = string.Empty;
		
		fbName = string.Empty;
		userName = string.Empty;
		
		boostBonus = 0;
		
		// Each collection is cleared in place when present, so holders of the old reference see it
		// emptied. It is created only when null.
		if(isUnlockWorld == null){
			isUnlockWorld = new Dictionary<int, bool>();
		}else{
			isUnlockWorld.Clear();	
		}
		
		if(betList == null){
			betList = new Dictionary<int, double>();
		}else{
			betList.Clear();	
		}
		if(lineList == null){
			lineList = new Dictionary<int, int>();
		}else{
			lineList.Clear();	
		}
		if(sceneNameList == null){
			sceneNameList = new Dictionary<string, int>();
		}else{
			sceneNameList.Clear();	
		}
		if(freespinList == null){
			freespinList = new Dictionary<int, int>();
		}else{
			freespinList.Clear();	
		}
		if(freespinTotalList == null){
			freespinTotalList = new Dictionary<int, int>();
		}else{
			freespinTotalList.Clear();	
		}
		if(freespinTotalWinList == null){
			freespinTotalWinList = new Dictionary<int, double>();
		}else{
			freespinTotalWinList.Clear();	
		}
		
	}
	
	/// <summary>
	/// A non-empty session key is printed as "***"; only an empty one is printed as it is. The
	/// free-spin dictionaries are not logged.
	/// </summary>
	public void PrintInfo(){
		
		string printstr = "usernameCode :: " + usernameCode + "\n session key :: " + (string.IsNullOrEmpty(sessionKey) ? sessionKey : "***") +"\nSlotLevel :: " + slotLevel + "\nSlotExp :: " + slotExp + "\nfbID :: " + fbID 
			+ "\nfbName :: " + fbName + "\nusername:: " + userName
			+ "\nfileID :: " + fileID
			+"\nDailyBonus_Remain :: " + dailyBonusRemain 
			+"\nDialyBonus_Item_ID :: " + dailyBonus_item_id
			+"\nDailyBonus_Quantity_ID :: " + dailyBonus_quantity_id
			+"\nTransaction_ID :: " + dailyBonus_transaction_id
			+"\nDailyBonus_Remain DateTime :: " + dailyBonusRemainDateTime
			;
		
		string sceneNameLog = "sceneNameList --> ";
		foreach(KeyValuePair<string, int> eachData in sceneNameList){
			sceneNameLog += " ["+ eachData.Key + ", " + eachData.Value + "]";
		}
		string betLog = "betList --> ";
		foreach(KeyValuePair<int, double> eachData in betList){
			betLog += " ["+ eachData.Key + ", " + eachData.Value + "]";
		}
		
		string lineLog = "lineList --> ";
		foreach(KeyValuePair<int, int> eachData in lineList){
			lineLog += " ["+ eachData.Key + ", " + eachData.Value + "]";
		}
		
		string unlockList = "unlockWorldList --> ";
		foreach(KeyValuePair<int, bool> eachData in isUnlockWorld){
			unlockList += " ["+ eachData.Key + ", " + eachData.Value + "]";
		}
		
		string strlog = "PrintInfo :: " + printstr + "\n" + sceneNameLog + "\n" + betLog + "\n" + lineLog + "\n" + unlockList;
		
		_logger.Trace(strlog, NLog.MsgColor.yellow);
	}
}
