/*
 * Turns a symbol index and a count of matching symbols into a score. SetMinPayOutList must run
 * first: it names each symbol index and caches, per name, the least count that pays, read from the
 * scene's SlotPointManager. GetScoreBySymbolIdx returns 0 below that count and otherwise asks
 * SlotPointManager for the points.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlotCalculateScore : MonoBehaviour 
{
	public enum SpecialSymbol 
    {
		SYMBOL_BONUS,
		SYMBOL_SCATTER,
		SYMBOL_WILD
	}

	Dictionary<string, int> _minPayoutList;

	SlotPointManager _pointInfo;

	string sceneName;
	int _amountofNumber;

	void Start () 
    {
        sceneName = Singleton<SlotMachine>.Instance.currSceneName;
		GameObject pointInfoObj = GameObject.Find ("script--SlotPointInfo");
		_pointInfo = pointInfoObj.GetComponent<SlotPointManager> ();
		Debug.Log("SlotCalculateScore :: OnStart");
	}

	public void SetMinPayOutList (int amountOfNumber) 
	{
		var sSymbol = "1";
		_amountofNumber = amountOfNumber;

		// Registers amountOfNumber + 4 keys. With amountOfNumber 5: "0".."5", "Bonus", "Scatter", "Wild".
		// Add throws if this runs twice on one instance.
		for (int i = 0; i < (amountOfNumber + 3 + 1); i++) 
		{
			sSymbol = ConvertTextSymbolNameByIdx(i);

			InitInfo ();
			var minPayout = _pointInfo.GetMinPayOutBySymbol(sceneName, sSymbol);

			if (_minPayoutList == null) 
			{
				_minPayoutList = new Dictionary<string, int> ();
			}

			_minPayoutList.Add(sSymbol, minPayout);

		}

	}

	/// <summary>
	/// Lazily finds SlotPointManager and the scene name, so SetMinPayOutList and scoring work even
	/// if called before Start.
	/// </summary>
	void InitInfo () 
	{
		if (_pointInfo != null) 
		{
			return;
		}
		sceneName = Singleton<SlotMachine>.Instance.currSceneName;

		var pointInfoObj = GameObject.Find ("script--SlotPointInfo");
		_pointInfo = pointInfoObj.GetComponent<SlotPointManager> ();


	}

	/// <summary>
	/// Number symbols keep their index as the name; the next three indexes are Bonus, Scatter and
	/// Wild. With _amountofNumber 5, index 6 is Bonus, 7 Scatter, and 8 or more Wild.
	/// </summary>
	public string ConvertTextSymbolNameByIdx (int idx) 
	{
		if (idx <= _amountofNumber) 
			return idx.ToString ();

		if (idx == _amountofNumber + 1)
			return "Bonus";

		if (idx == _amountofNumber + 2) 
			return "Scatter";

		if (idx >= _amountofNumber + 3) 
			return "Wild";

		return "1";
	}

	public float GetScoreBySymbolIdx (int tsymbol, int countAns) 
	{
		var sNameSymb = ConvertTextSymbolNameByIdx(tsymbol);

		if (!_minPayoutList.ContainsKey (sNameSymb)) 
		{
            Debug.Log (sNameSymb + "NOT FOUND !!! ");
		}

		// A name that was never registered is logged above and then throws KeyNotFoundException
		// here. With a minimum of 3, a count of 2 scores 0.
		var limitNumb = _minPayoutList[sNameSymb];
		if (countAns >= limitNumb) 
		{
			InitInfo();
			return _pointInfo.GetPointBySceneName(sceneName, sNameSymb, countAns);
		}
		return 0;

	}

	public int GetMinPayOutBySymbol (int tSymbol) 
	{
		var sName = ConvertTextSymbolNameByIdx (tSymbol);
		
        if (_minPayoutList.ContainsKey (sName)) 
        {
            return _minPayoutList[sName];
        } 
        else 
        {
            Debug.LogError ("GetMinPayOutBySymbol :: Not Found !!!!");
            return -1;
        }
	}

	void Update () 
    {
		
	}
}
