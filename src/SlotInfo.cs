/*
 * Loads three JSON tables when the component starts. Level and slot data come from bundled
 * resources. Point data comes from text saved through Psss if there is any, and otherwise from a
 * bundled resource. Lookups scan a table array and return the first entry whose scene_name or
 * level matches, or null, so Start must have run before any lookup.
 */
using UnityEngine;
using NLog;

public class SlotInfo : Singleton<SlotInfo> {

	private static readonly NLog.Logger _logger = LoggerFactory.GetLogger("SlotInfo", LogLevel.Unassigned);

	public JSONObject pointInfoJson;
	public JSONObject levelInfoJson;

	private JSONObject slotInfoJson;

	// Use this for initialization
	void Start () {
		InitInfo ();
	}

	private void InitInfo(){
		LoadLevelInfo ();
		LaodPointInfo ();
		LoadSlotInfo ();
	}

	private void LaodPointInfo(){
		// Saved text wins, and an empty or null read falls back to the bundled SMPointInfo asset.
		string pointInfoFormFile = Psss.readFromDisk("SMPointInfo");
		if (string.IsNullOrEmpty(pointInfoFormFile)) {
			var source = Resources.Load("SMPointInfo".Replace(".txt", string.Empty)) as TextAsset;
			string info = source.text ;
			pointInfoJson = new JSONObject (info);

			_logger.Info ("SlotMachine :: LoadPointInfo :: no save data !!!!!");
		} else {
			pointInfoJson = new JSONObject (pointInfoFormFile);
			_logger.Info ("SlotMachine :: LoadPointInfo :: found save data");
		}
	}

	public void LoadLevelInfo(){
		var source = Resources.Load("SMLevelInfo") as TextAsset;
		string info = source.text ;
		if (string.IsNullOrEmpty(info)) {
			_logger.Info ("SlotMachine :: LoadLevelInfo :: no save data !!!!!");
		} else {
			levelInfoJson = new JSONObject (info);
		}
	}

	public void LoadSlotInfo(){
		var source = Resources.Load("SMSlotInfo") as TextAsset;
		string info = source.text ;
		if (string.IsNullOrEmpty(info)) {
			_logger.Info ("SlotMachine :: LoadLevelInfo :: no save data !!!!!");
		} else {
			slotInfoJson = new JSONObject (info);
		}
	}

	public JSONObject GetSlotInfo(string sceneName){
		// Scans the scene_info array in order and returns the first entry that matches exactly;
		// the string comparison is case-sensitive.
		foreach(JSONObject info in slotInfoJson["scene_info"]){
			if (info["scene_name"].str == sceneName) {
				_logger.Info ("GetSlotInfo :: " + info.ToString());
				return info;
			}
		}
		_logger.Info ("GetSlotInfo :: Not Found");
		return null;
	}

	public JSONObject GetLevelInfoByLevel(int tlevel){
		foreach(JSONObject info in levelInfoJson["level_infos"]){
			// The level field is a number that is truncated to int before comparing, so a stored
			// 3.9 matches level 3.
			if ((int)info ["level"].n == tlevel) {
				_logger.Info ("GetSlotInfo :: " + info.ToString());
				return info;
			}
		}
		_logger.Info ("GetLevelInfoByLevel :: Not Found");
		return null;
	}

	private void ParsePointInfo(){
	}

	private void ParseLevelInfo(){
		
	}

	// Update is called once per frame
	void Update () {
	
	}
}
