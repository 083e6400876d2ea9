/*
 * Answers payout questions for a scene, a symbol and a symbol count from game-balance JSON. Start
 * builds a map from lower-case scene keys to display names, then keeps the gamebalance.gamedata
 * node from a disk copy, or from the bundled SMPointInfo resource when the disk copy is empty.
 * Each lookup turns the scene key into a display name, scans world entries keyed "1" to
 * AMOUNT_WORLD for that name, then scans that world's symbol rows. Start must have run first,
 * because sceneNameDict only exists after it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SlotPointManager : MonoBehaviour {
	
	private static readonly NLog.Logger _logger = NLog.LoggerFactory.GetLogger("SlotPointManager");
	
	private JSONObject _pointInfo;
	private JSONObject _payoutInfo;

	private Dictionary<string, string> sceneNameDict;
	void Start () {
		if(sceneNameDict == null){
			sceneNameDict = new Dictionary<string, string>();
		}
		// Keys are lower case because both lookups lower-case the scene name before indexing. An
		// unknown key throws KeyNotFoundException.
		sceneNameDict.Add("galaxy",	"Galaxy Wars");
		sceneNameDict.Add("burnout",	"Burn Out");
		sceneNameDict.Add("africa",	"Africa");
		sceneNameDict.Add("wizard",	"Wizard");
		sceneNameDict.Add("blit",	"Blit");
		sceneNameDict.Add("western",	"Western Dream");
		sceneNameDict.Add("ninja",	"Ninja Night");
		sceneNameDict.Add("zombie",	"Zombie Slot");

		LoadSlotBalanceFromLocal();
	}

	void LoadSlotBalanceFromLocal(){

		string content = Psss.readFromDisk("SMPointInfo");

		if(string.IsNullOrEmpty(content)){
			//load from resource SMPointInfo
			TextAsset txt = Resources.Load<TextAsset>("SMPointInfo");
			content =txt.text ;
		}

        _pointInfo = new JSONObject(content)["gamebalance"]["gamedata"];
		
	}

	/// <summary>
	/// Counts of 1 or less return 0 before any lookup. The count is capped at MAX_PAYOUT and
	/// becomes the field name: 4 reads "payout4", and if MAX_PAYOUT were 5, a count of 7 would read
	/// "payout5". The first matching symbol row ends the search, returning 0 when its value is
	/// empty. int.Parse throws on non-numeric text.
	/// </summary>
	public int GetPointBySceneName(string sceneName, string symbol, int amount){
		
		string tempPO = string.Empty;
		string tempbalance = string.Empty;
		int balance = 0;
		
		if(amount <= 1){
			return balance;
		}
		
		string tempSceneName = sceneNameDict[sceneName.ToLower()];
		string key = string.Empty;
	
		if(_pointInfo != null){
			
			for(int i =1; i <= config.AMOUNT_WORLD; i ++){
				key = i.ToString();
				if(_pointInfo[key]["name"].str == tempSceneName){
					
					foreach (JSONObject symbols_table in _pointInfo[key]["game_balance"].list)
					{	
						string tempSymbol = symbols_table["symbol"].str;
						
						if(tempSymbol == symbol){
							
							if(amount >= config.MAX_PAYOUT){
								amount = config.MAX_PAYOUT;
							}
							tempPO = "payout" + amount;
							tempbalance = Psss.removeQuotes(symbols_table[tempPO].ToString());
							
							if(!string.IsNullOrEmpty(tempbalance)){
								balance = int.Parse(tempbalance);
							}
							
							return balance;
						}
					}
				}
			}
		}
		
		return balance;
	}

	/// <summary>
	/// Returns the smallest count j, from 2 up to MAX_PAYOUT, whose payout is above 0, or 0 if none
	/// is. Example: payout2 "0" and payout3 "5" give 3.
	/// </summary>
	public int GetMinPayOutBySymbol(string sceneName, string symbol){
		string tempPO = string.Empty;
		string tempbalance = string.Empty;
		int balance = 0;
		
		string tempSceneName = sceneNameDict[sceneName.ToLower()];
		string key = string.Empty;
		
		if(_pointInfo != null){
			
			for(int i =1; i <= config.AMOUNT_WORLD; i ++){
				key = i.ToString();
				if(_pointInfo[key]["name"].str == tempSceneName){
					
					foreach(JSONObject symbols_table in _pointInfo[key]["game_balance"].list)
					{	
						string tempSymbol = Psss.removeQuotes(symbols_table["symbol"].ToString());

						for(int j = 2; j <= config.MAX_PAYOUT; j ++){
							// Rows whose symbol does not match still run the j loop, but change
							// nothing.
							if(tempSymbol.CompareTo(symbol) == 0){
								tempPO = "payout" + j;
								tempbalance = Psss.removeQuotes(symbols_table[tempPO].ToString());

								if(!string.IsNullOrEmpty(tempbalance)){
									balance = int.Parse(tempbalance);
								}

								if(balance > 0)
									return j;
							}
						}
					}
				}
			}
		}
		
		return 0;
	}
	
}
