/*
 * Serializable session records. UAInfo holds one account's identity, session key, active flag,
 * file ID and formatted login, logout and creation times, and SlotUserActiveData maps a string key
 * to each UAInfo.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[System.Serializable]
public class UAInfo{
	
	public string username;
	public string fbID;
	public string sessionKey;
	public bool isActive;
	public string usernameCode;
	
	public string login_at;
	public string logout_at;
	public string create_at;

	public string fileID;
	public string fbName;
	
	/// <summary>
	/// fileID is not assigned here, so it stays null until it is set.
	/// </summary>
	public UAInfo(){
		username = string.Empty;
		fbID = string.Empty;
		fbName = string.Empty;
		sessionKey = string.Empty;
		isActive = false;
		usernameCode = string.Empty;
		login_at = Psss.DateTimeNowFomated();
		logout_at = string.Empty;
		create_at = Psss.DateTimeNowFomated();
	}
	
}

[System.Serializable]
public class SlotUserActiveData{
	
	public Dictionary<string, UAInfo> dataList;
	
	public SlotUserActiveData(){
		dataList = new Dictionary<string, UAInfo>();
	}
}
