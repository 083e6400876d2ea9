/*
 * Holds shared slot-game state in one instance: balances around a spin, win totals, free-spin and
 * scatter counts, the auto-spin count, scene names and flags for returning from a minigame. Most
 * values sit in ObscuredTypes wrappers and are exposed as plain values through properties. Start
 * fills the server error-code table, caches the SlotProductManager found by object name and
 * allocates a 5x5 grid of reel results kept from before a bonus round. Product calls and error
 * lookups need Start to have run first, because they use the cached manager and the filled table.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Other scripts reach this through Singleton&lt;SlotMachine&gt;.Instance; the controller in this
/// document reads and writes its spin money and win fields that way.
/// </summary>
public class SlotMachine : Singleton<SlotMachine>
{
	public enum AddCoinType
	{
		DEBUG,
		FREE,
		IAP,
	}

	/// <summary>
	/// Maps server status codes, held as strings, to the messages returned to callers; SetErrorCode
	/// fills it.
	/// </summary>
	private Dictionary<string, string> _ListErrorCode;
	private ObscuredDouble _slotMoneyBeforeSpin;
	private ObscuredDouble _slotMoneyTotalPaided;
	private ObscuredDouble _slotMoneyTotalSpend;
	private ObscuredInt _slotMinExp;
	private ObscuredInt _slotMaxExp;


	private ObscuredInt _freeSpin;
	private ObscuredDouble _slotWin;
	private ObscuredDouble _slotTotalWin;
	private ObscuredInt _slotTotalFreeSpin;
	private ObscuredDouble _slotTotalWinForFreeSpin;
	private ObscuredDouble _slotWinBN;
	private ObscuredInt _slotAmountOfFreeSpin;
	private ObscuredInt _slotTestAnsCount;
	private ObscuredString _currSceneName;
	private ObscuredString _prevSceneName;
	private ObscuredInt _amountOfScatter;
	/// <summary>
	/// This field is public and is also wrapped by slotAutoSpinCount, so callers can use either
	/// one; both read and write the same obscured value.
	/// </summary>
	public ObscuredInt _slotAutoSpinCount;

	private SlotPointManager _pointManager;
	private SlotProductManager _productManager;

	private bool _slotIsResetTime;
	private long _slotDateTime;

	private ObscuredString _usernameCode;
	private ObscuredString _userSuggestCode;

	private int[] _listOfFreeSpin;

	/// <summary>
	/// The properties below convert between plain C# values and their ObscuredTypes fields
	/// implicitly on every get and set, so callers never handle the wrapper types.
	/// </summary>
	public double slotMoneyBeforeSpin
	{
		get { return _slotMoneyBeforeSpin;}
		set { _slotMoneyBeforeSpin = value;} 
	}

	public double slotMoneyTotalPaided 
	{
		get { return _slotMoneyTotalPaided;}
		set { _slotMoneyTotalPaided = value;}
	}

	public double slotMoneyTotalSpend
	{
		get { return _slotMoneyTotalSpend;}
		set { _slotMoneyTotalSpend = value;}
	}

	public int slotAutoSpinCount
	{
		get { return _slotAutoSpinCount;}
		set { _slotAutoSpinCount = value;}
	}

	public int amountOfScatter
	{
		get { return _amountOfScatter;}
		set { _amountOfScatter = value;}
	}

	public double slotWin
	{ 
		get { return _slotWin;} 
		set {_slotWin = value;}
	}


	public double slotWinBN
	{ 
		get { return _slotWinBN;} 
		set {_slotWinBN = value;}
	}



	public double slotTotalWin
	{ 
		get { return _slotTotalWin;} 
		set {_slotTotalWin = value;}
	}


	public double slotTotalWinForFreeSpin
	{ 
		get { return _slotTotalWinForFreeSpin;} 
		set {_slotTotalWinForFreeSpin = value;}
	}

	public bool slotIsResetTime
	{ 
		get { return _slotIsResetTime;} 
		set {_slotIsResetTime = value;}
	}


	public long slotDateTime
	{ 
		get { return _slotDateTime;} 
		set {_slotDateTime = value;}
	}

	public int slotTotalFreeSpin
	{ 
		get { return _slotTotalFreeSpin;} 
		set {_slotTotalFreeSpin = value;}
	}


	public int slotAmountOfFreeSpin
	{ 
		get { return _slotAmountOfFreeSpin;} 
		set {_slotAmountOfFreeSpin = value;}
	}
	public int freeSpin 
	{ 
		get { return _freeSpin;} 
		set {_freeSpin = value;}
	}

	public string prevSceneName
	{
		get { return _prevSceneName; } 
		set { _prevSceneName = value;}
	}


	public string currSceneName
	{
		get { return _currSceneName; } 
		set { _currSceneName = value;}
	}
	private bool _IsBackFromMinigame; 

	public bool IsBackFromMinigame { get { return _IsBackFromMinigame; } set { _IsBackFromMinigame = value; } }

	private bool _IsBackFromMinigameForEngine; 
	public bool IsBackFromMinigameForEngine { get { return _IsBackFromMinigameForEngine; } set { _IsBackFromMinigameForEngine = value; } }


	/// <summary>
	/// Reel results are indexed [column, row] and the grid is 5x5 once Start has run, so each index
	/// must be 0..4 or an IndexOutOfRangeException is thrown.
	/// </summary>
	private int[,] _slotAnswerListBeforeBonus;

	void Start() 
	{
		SetErrorCode ();
		// GameObject.Find returns null when no active object has this exact name, and the next
		// line would then throw; the product methods below rely on this cached manager.
		GameObject productManagerObj = GameObject.Find("script--ProductManager");
		_productManager = productManagerObj.GetComponent<SlotProductManager>();

		_slotAnswerListBeforeBonus = new int[5, 5];
    }

    private bool isUserLogedIn = false; 
    public bool isUserLoggedIn()
    {
        return isUserLogedIn;
    }
	private Dictionary<string, int> _sceneNameIdx;


	/// <summary>
	/// Builds the map on the first call and returns early on later calls, so it can run before
	/// every lookup. Keys are case-sensitive: "western" is lowercase while the other seven are
	/// capitalized, and the indices run 0..7.
	/// </summary>
	void InitSceneNameIdx(){
		if(_sceneNameIdx != null)
			return;
		_sceneNameIdx = new Dictionary<string, int> ();
		_sceneNameIdx.Add ("Galaxy", 0);
		_sceneNameIdx.Add ("Burnout", 1);
		_sceneNameIdx.Add ("Africa", 2);
		_sceneNameIdx.Add ("Wizard", 3);
		_sceneNameIdx.Add ("Blit", 4);
		_sceneNameIdx.Add ("western", 5);
		_sceneNameIdx.Add ("Ninja", 6);
		_sceneNameIdx.Add ("Zombie", 7);
	}

	//	product
	public void AddProductList(JSONObject json)
	{
		// Passes the JSON straight to the cached SlotProductManager, so it needs Start to have
		// run.
		_productManager.AddProductInfo(json);
	}

	/// <summary>
	/// Looks up the transaction ID for an order ID through the product manager.
	/// </summary>
	public string SearchTranIDByOrder(string Order)
	{
		return _productManager.SearchTransactionIDByOID (Order);
	}

	/// <summary>
	/// Removes the stored transaction for an order ID through the product manager.
	/// </summary>
	public void RemoveTranIDByOrder(string orderID)
	{
		_productManager.RemoveTransactionIDByOID (orderID);
	}


	//	errorCode
	public string ConvertErrorCodeToWord(string code)
	{
		// A code missing from the table falls back to a generic connection message, so callers
		// always get text back; a null code throws from ContainsKey.
		if(_ListErrorCode.ContainsKey(code))
			return _ListErrorCode [code];

		return "Unable to connect server.";
	}
	//	end errorcode
	// common

	public void SetSlotAnswerBeforeBonus(int tCol, int tRow, int tValue)
	{
		if (_slotAnswerListBeforeBonus == null) {
			Debug.Log ("_slotAnswerListBeforeBonus == NULL!!!!");
		}
		// Values stay until they are overwritten, so GetSlotAnswerBeforeBonus can read the grid
		// back later; tCol and tRow must be 0..4.
		_slotAnswerListBeforeBonus[tCol, tRow] = tValue;
	}
   
	public int GetSlotAnswerBeforeBonus(int tCol, int tRow)
	{
		if (_slotAnswerListBeforeBonus == null) {
			Debug.Log ("_slotAnswerListBeforeBonus == NULL!!!!");
		}
		return _slotAnswerListBeforeBonus[tCol, tRow];
	}
	//	common
	public void SetErrorCode()
	{
		// The table is created on first use. The Add calls below throw ArgumentException for a key
		// that already exists, so this method may run only once per instance, as Start does.
		if(_ListErrorCode == null)
			_ListErrorCode = new Dictionary<string, string>();

		
		// The 2xx codes cover game outcomes as well as success, and the 4xx and 5xx codes mix
		// standard HTTP meanings with game-specific ones; ConvertErrorCodeToWord returns each
		// message as written.
		_ListErrorCode.Add("200","OK");
		_ListErrorCode.Add("201","your data are uncorrect. Please contact us.");
		_ListErrorCode.Add("210","your facebook are not found");
		_ListErrorCode.Add("222","You're completed");
		_ListErrorCode.Add("263","You don't have a gift to claim");

		_ListErrorCode.Add("271","You have claimed a daily bonus");
		_ListErrorCode.Add("272","Daily bonus isn't available now.Please try again.");
		_ListErrorCode.Add("281","You're recieved daily bonus.");
		_ListErrorCode.Add("282","Daily bonus isn't available.Please try again.");
		_ListErrorCode.Add("283","This account was registed");
		_ListErrorCode.Add("284","This facebook account was registed");
		_ListErrorCode.Add("285","You are registed with another device");

		_ListErrorCode.Add("400","Bad Request");
		_ListErrorCode.Add("401","Unauthorized");
		_ListErrorCode.Add("402","Payment Required");
		_ListErrorCode.Add("403","Fobidden");
		_ListErrorCode.Add("404","Not Found");
		_ListErrorCode.Add("441","Parameter is not complete");
		_ListErrorCode.Add("442","Authenticate Fail");
		_ListErrorCode.Add("443","Sign up failed.Please try again.");
		_ListErrorCode.Add("444","Gift List Not Found");
		_ListErrorCode.Add("445","Claim List Not Found");
		_ListErrorCode.Add("447","Message ID Not Found");
		_ListErrorCode.Add("448","Remove Message ID Not Found");
		_ListErrorCode.Add("449","Game balance wasn't found");
		_ListErrorCode.Add("450","Username wasn't found.Please try again.");
		_ListErrorCode.Add("451","Product wasn't found");
		_ListErrorCode.Add("452","This product isn't update.Please try again");
		_ListErrorCode.Add("453","Your info was not updated");
		_ListErrorCode.Add("454","Coin was not update");
		_ListErrorCode.Add("455","Cannot save to database");
		_ListErrorCode.Add("456","facebook id wasn't found");
		_ListErrorCode.Add("457","Bonus is not available");
		_ListErrorCode.Add("458","SQL Error");
		_ListErrorCode.Add("459","Invite Friend was not save. Please contact us");
		_ListErrorCode.Add("460","Friend list was not found");
		_ListErrorCode.Add("461","Friend was not found");
		_ListErrorCode.Add("462","Gift was not found");
		_ListErrorCode.Add("463","Transaction gift id was not found");
		_ListErrorCode.Add("464","Cannot Claim Gift");
		_ListErrorCode.Add("465","This Gift is already claimed.");
		_ListErrorCode.Add("466","Gift ID cannot update");
		_ListErrorCode.Add("499","Use Only Debug Mode");
		_ListErrorCode.Add("500","Internal Server Error");
		_ListErrorCode.Add("501","Not Implemented");
	}
}
