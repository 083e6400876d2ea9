/*
 * Builds weighted draw tables for a slot machine from balance JSON, read either from stored data
 * under a key or from a bundled text resource, and draws from them. SlotRandInit reads per-symbol
 * drop rates for the current scene, writes each symbol's ID into _poolNumber as many times as its
 * rate, and records the bonus, scatter and wild IDs. RandomNo then picks a uniform slot, so a
 * symbol's chance is its rate over the pool size. ParsePoolPayoutInfo fills a 100-slot payout-type
 * table per scene from three percentages, RandomPoolPayoutType shuffles it, and GetPoolPayoutType
 * walks it cyclically. Both parsers resolve the current scene through sceneNameDict, so it must be
 * filled first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SlotRand : MonoBehaviour {
    private static readonly NLog.Logger _logger = NLog.LoggerFactory.GetLogger("SlotRand");

    public enum PayoutType {
        HIGH_PAYOUT,
        LOW_PAYOUT,
        NO_PAYOUT
    }

    int _minRange = 1;
    int _maxRange = 1;
    System.Random rand = new System.Random();
    int _randSeed;
    /// <summary>
    /// Drop rate per number symbol 1 to 10, stored at index symbol-1; a rate is a slot count in
    /// _poolNumber, not a percentage.
    /// </summary>
    int[] _amountofNumber;
    int _amountofScatter;
    int _amountofBonus;
    int _amountofWild;

    /// <summary>
    /// Weighted draw table: each entry is a symbol ID, repeated once per unit of its drop rate.
    /// </summary>
    int[] _poolNumber;    

    /// <summary>
    /// Keyed by scene display name; each holds 100 payout codes where 0, 1 and 2 follow
    /// PayoutType's order (high, low, no payout).
    /// </summary>
    Dictionary<string, int[]> _poolPayout;
    /// <summary>
    /// Sum of all drop rates, which is the length of _poolNumber and the exclusive bound for
    /// RandomNo. SlotRandInit adds to its current value rather than assigning it.
    /// </summary>
    int _maxPool;
    /// <summary>
    /// Next free slot in _poolNumber. SetPoolNumber advances it, so consecutive calls pack symbols
    /// back to back; _startIdxPayout does the same for the payout table.
    /// </summary>
    int _startIdx;
    int _startIdxPayout;

    Dictionary<string, string> sceneNameDict;

    /// <summary>
    /// Cursor for GetPoolPayoutType, shared by all scenes; it cycles through 1 to 100.
    /// </summary>
    int countIdx;    

    Dictionary<string, int[]> _payoutList;
    string _balanceInfo;

    
    /// <summary>
    /// Symbol IDs assigned by SlotRandInit; each is -1 until then. An ID is still assigned when the
    /// symbol's rate is 0, and such a symbol never appears in the pool.
    /// </summary>
    [HideInInspector]
    public int ScatterIdx;
    [HideInInspector]
    public int BonusIdx;
    [HideInInspector]
    public int WildIdx;
    [HideInInspector]
    public int highestNumber;

    void Start() {

        LoadSlotBalanceFromLocal();
    }


    /// <summary>
    /// Parsing runs only on the resource path: text read from disk is kept in _balanceInfo but is
    /// not parsed here.
    /// </summary>
    void LoadSlotBalanceFromLocal(){
        _balanceInfo = Psss.readFromDisk("SMPointInfo");

        if(string.IsNullOrEmpty(_balanceInfo)){
            TextAsset textAsset = Resources.Load<TextAsset>("SMPointInfo");
            
            this._balanceInfo = textAsset.text;
            this.ParsePoolPayoutInfo();
            this.ParsePoolInfo();
        }
    }

    public void ParsePoolPayoutInfo(){
        if(this._poolPayout == null){
            this._poolPayout = new Dictionary<string, int[]>();
        }

        JSONObject BalanceJson = new JSONObject(_balanceInfo);

        _logger.Info("ParsePoolPayoutInfo :: " + _balanceInfo);

        // Expected shape: gamebalance.gamedata holds entries keyed "1" to config.AMOUNT_WORLD,
        // each with a name and game_theme_pay_out percentages; only the entry whose name matches
        // the current scene is written.
        JSONObject gamedata = BalanceJson["gamebalance"]["gamedata"];
        _logger.Info("ParsePoolPayoutInfo :: " + gamedata);

        string currSceneNameInfo = this.GetSeneNameInfoBySceneName();
        string key = string.Empty;

        for(int i = 1 ; i <= config.AMOUNT_WORLD ; i++){
            key = i.ToString();

            if(gamedata[key]["name"].str == currSceneNameInfo){
                // The three calls pack codes 0, 1 and 2 back to back through _startIdxPayout.
                // Example with 20/30/50 and _startIdxPayout at 0: slots 0-19 hold 0, 20-49 hold 1,
                // and 50-99 hold 2. Percentages summing to less than 100 leave the trailing slots
                // of a new table at 0, which is high payout.
                this.SetPoolPayoutInfo(0, (int)gamedata[key]["game_theme_pay_out"]["high_payout_percentage"].n, 0, currSceneNameInfo);
                this.SetPoolPayoutInfo(1, (int)gamedata[key]["game_theme_pay_out"]["low_payout_percentage"].n, _startIdxPayout, currSceneNameInfo);
                this.SetPoolPayoutInfo(2, (int)gamedata[key]["game_theme_pay_out"]["no_payout_percentage"].n, _startIdxPayout, currSceneNameInfo);
            }
        }
    }

    public void ParsePoolInfo(){
        JSONObject BalanceJson = new JSONObject(_balanceInfo);        
        _logger.Trace("ParsePoolInfo :: " + BalanceJson.ToString());

        JSONObject gamedata = BalanceJson["gamebalance"]["gamedata"];        
        _logger.Trace("ParsePoolInfo :: " + gamedata.ToString());
        string currSceneNameInfo = this.GetSeneNameInfoBySceneName();

        int droprate = 0;
        string key = string.Empty;
        // The array is recreated on each parse, so number rates missing from the JSON become 0,
        // while the Wild, Scatter and Bonus fields keep their previous values.
        this._amountofNumber = new int[10];

        for(int i = 1 ; i <= config.AMOUNT_WORLD ; i++){
            key = i.ToString();

            if(gamedata[key]["name"].str == currSceneNameInfo){
                              
                foreach(JSONObject element in gamedata[key]["game_balance"].list){
                    string currType = Psss.removeQuotes(element["symbol"].ToString());

                    droprate = int.Parse(Psss.removeQuotes(element["droprate"].ToString()));
                    if(currType == "Wild"){
                        this._amountofWild = droprate;
                        _logger.Trace("Wild Droprate :: " + droprate);
                    }
                    else if(currType == "Scatter"){
                        this._amountofScatter = droprate;
                        _logger.Trace("Scatter Droprate :: " + droprate);
                    }
                    else if(currType == "Bonus"){
                        this._amountofBonus = droprate;
                        _logger.Trace("Bonus Droprate :: " + droprate);
                    } else {
                        // Any other symbol must be an integer string, or int.Parse throws
                        // FormatException; integers outside 1 to 10 are skipped.
                        int idx = int.Parse(currType);
                        if(idx >= 1 && idx <= 10){
                            this._amountofNumber[idx - 1] = droprate;
                            _logger.Trace("Number :: " + idx + " DropRate :: " + droprate);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the pool from fixed rates instead of JSON. Numbers take IDs 1-10, and with stepCount
    /// at 10 bonus takes 11, scatter 12 and wild 13. The pool totals 14 + 80 = 94 slots, and
    /// numbers 9 and 10 get none. The ScatterIdx, BonusIdx and WildIdx fields are left unchanged
    /// here.
    /// </summary>
    public void SlotSimulateDropRate() {
        int stepCount = 0;

        this._amountofNumber = new int[10];

        this._amountofWild = 4;
        this._amountofScatter = 4;
        this._amountofBonus = 6;

        this._amountofNumber[0] = 6;
        this._amountofNumber[1] = 6;
        this._amountofNumber[2] = 10;
        this._amountofNumber[3] = 10;
        this._amountofNumber[4] = 11;
        this._amountofNumber[5] = 12;
        this._amountofNumber[6] = 13;
        this._amountofNumber[7] = 12;
        this._amountofNumber[8] = 0;
        this._amountofNumber[9] = 0;

        this._maxPool = this._amountofWild + this._amountofScatter + this._amountofBonus;

        for (int i = 0; i < 10; i++){
            stepCount++;
            this._maxPool += this._amountofNumber[i];
        }

        _poolNumber = new int[this._maxPool];

        for (int i = 0; i < 10; i++){
            this.SetPoolNumber(i + 1, this._amountofNumber[i], this._startIdx);
        }
        
        this.SetPoolNumber(stepCount + 3, this._amountofWild, this._startIdx);
        this.SetPoolNumber(stepCount + 2, this._amountofScatter, this._startIdx);
        this.SetPoolNumber(stepCount + 1, this._amountofBonus, this._startIdx);

        if (sceneNameDict == null) {
            sceneNameDict = new Dictionary<string, string>();
        }
        sceneNameDict.Add("galaxy", "Galaxy Wars");
        sceneNameDict.Add("burnout", "Burn Out");
        sceneNameDict.Add("africa", "Africa");
        sceneNameDict.Add("wizard", "Wizard");
        sceneNameDict.Add("blit", "Blit");
        sceneNameDict.Add("western", "Western Dream");
        sceneNameDict.Add("ninja", "Ninja Night");
        sceneNameDict.Add("zombie", "Zombie Slot");

        this.ParsePoolPayoutInfo();
        this.RandomPoolPayoutType();
    }

    /// <summary>
    /// Order matters here: sceneNameDict must exist before either parser runs, the pool is sized
    /// from the parsed rates before any SetPoolNumber call, and the payout table is shuffled last.
    /// </summary>
    public void SlotRandInit() {

        sceneNameDict = new Dictionary<string, string>();
        sceneNameDict.Add("galaxy", "Galaxy Wars");
        sceneNameDict.Add("burnout", "Burn Out");
        sceneNameDict.Add("africa", "Africa");
        sceneNameDict.Add("wizard", "Wizard");
        sceneNameDict.Add("blit", "Blit");
        sceneNameDict.Add("western", "Western Dream");
        sceneNameDict.Add("ninja", "Ninja Night");
        sceneNameDict.Add("zombie", "Zombie Slot");

        this.ParsePoolInfo();

        for (int i = 0; i < 10; i++) {
            this._maxPool += this._amountofNumber[i];
        }

        _logger.Trace("ParsePoolInfo :: Wild == " + _amountofWild + " Scatter == " + _amountofScatter + " Bonus == " + _amountofBonus, NLog.MsgColor.red);
        this._maxPool += this._amountofWild;
        this._maxPool += this._amountofScatter;
        this._maxPool += this._amountofBonus;

        _poolNumber = new int[this._maxPool];

        this._startIdx = 0;
        this._startIdxPayout = 0;

        this._minRange = 1;

        ScatterIdx = -1;
        BonusIdx = -1;
        WildIdx = -1;

        int step = 0;

        // Number symbols with a nonzero rate get IDs 1, 2, ... in order, whatever their JSON
        // number; bonus, scatter and wild then each take the next ID even at rate 0. Example:
        // number rates 5,0,3 (rest 0), bonus 2, scatter 0 and wild 1 give IDs 1 (5 slots) and 2 (3
        // slots), BonusIdx 3 (2 slots), ScatterIdx 4 (none) and WildIdx 5 (1 slot), for an 11-slot
        // pool with highestNumber 2.
        for (int i = 0; i < 13; i++) {

            if (i < 10) {
                if (_amountofNumber[i] > 0) {
                    step++;
                    highestNumber = step;
                    SetPoolNumber(step, _amountofNumber[i], this._startIdx);
                }
                    
            }else if (i < 11) {
                if (_amountofBonus > 0) {
                    step++;
                    BonusIdx = step;
                    SetPoolNumber(step, _amountofBonus, this._startIdx);
                } else {
                    step++;
                    BonusIdx = step;
                }
            }
            else if (i < 12) {
                if (_amountofScatter > 0) {
                    step++;
                    _logger.Trace("Scatter Number :: " + step + " Amount -- " + _amountofScatter);
                    ScatterIdx = step;
                    SetPoolNumber(step, _amountofScatter, this._startIdx);
                } else {
                    step++;
                    ScatterIdx = step;
                }
            }
            else if (i < 13) {
                if (_amountofWild > 0) {
                    step++;
                    _logger.Trace("Scatter Wild :: " + step);
                    WildIdx = step;
                    SetPoolNumber(step, _amountofWild, this._startIdx);
                } else {
                    step++;
                    WildIdx = step;
                }
            }
        }

        this.ParsePoolPayoutInfo();
        
        this.RandomPoolPayoutType();
    }

    /// <summary>
    /// Writes number into count slots from startIdx and then moves _startIdx past them; callers
    /// pass _startIdx, so packing relies on that. A count of 0 or below writes nothing, and a total
    /// beyond the pool length throws IndexOutOfRangeException.
    /// </summary>
    private void SetPoolNumber(int number, int count, int startIdx) {
        if (count <= 0)
            return;

        for (int i = startIdx; i < startIdx + count; i++) {
            _poolNumber[i] = number;
        }

        this._startIdx += count;
    }

    /// <summary>
    /// The scene's 100-slot table is created on first use. Writes past slot 99 are dropped, but
    /// _startIdxPayout still advances by the full count.
    /// </summary>
    private void SetPoolPayoutInfo(int number, int count, int startIdx, string sceneName) {
        if (!_poolPayout.ContainsKey(sceneName)) {
            this._poolPayout.Add(sceneName, new int[100]);
        }

        for (int i = startIdx; i < startIdx + count; i++) {
            if (i < 100) {
                this._poolPayout[sceneName][i] = number;
            }
        }
        _startIdxPayout += count;

    }


    private void PrintAllPool() {

        for (int i = 0; i < this._maxPool; i++) {
            Debug.Log("PrintAllPool ----> Idx : " + i + " Number :: " + this._poolNumber[i]);
        }

    }

    /// <summary>
    /// System.Random.Next has an exclusive upper bound, so the index runs from 0 to _maxPool-1 and
    /// every pool slot can be drawn.
    /// </summary>
    public int RandomNo() {

        int _randIdx = rand.Next(0, this._maxPool);

        // If _poolNumber is shorter than _maxPool, an out-of-range draw falls back to slot
        // _minRange (1) instead of throwing.
        if (_poolNumber.GetLength(0) <= _randIdx) {
            _randIdx = _minRange;
        } 
        
        return _poolNumber[_randIdx];
    }

    public PayoutType GetPoolPayoutType(string sceneName) {

        // Reads slot countIdx-1, so 100 calls walk the shuffled table once and the 101st starts
        // again at slot 0. Because the cursor is shared, a call for another scene continues from
        // the same position in that scene's table. An unknown sceneName key throws
        // KeyNotFoundException.
        countIdx++;

        if (countIdx > 100) {
            countIdx = 1;
        }

        Debug.Log("GetPoolPayoutType :: " + sceneName);

        return (PayoutType)this._poolPayout[sceneNameDict[sceneName]][countIdx - 1];
    }

    public void RandomPoolPayoutType() {
        int lastIdx = 99;

        int randIdx = 0;
        int temp = 0;
        int temp2 = 0;


        // Shuffles each table in place: lastIdx walks from 99 down to 0, and each slot is swapped
        // with one drawn by UnityEngine.Random.Range, whose integer max is exclusive. Only swaps
        // happen, so the count of each payout code, and thus each percentage, is kept.
        foreach(KeyValuePair<string, int[]> item in this._poolPayout){
            lastIdx = 99;
            randIdx = 0;
            temp = 0;
            temp2 = 0;

            int[] items = item.Value;

            for (int i = 0; i < 100; i++) {
                randIdx = UnityEngine.Random.Range(0, lastIdx - 1);

                if (lastIdx == 0) {
                    randIdx = 0;
                }
                
                temp = items[lastIdx];
                temp2 = items[randIdx];

                items[randIdx] = temp;
                items[lastIdx] = temp2;
                
                lastIdx--;
            }

            for(int i = 0 ; i < 100 ; i++){
                item.Value[i] = items[i];
            }
        }

    }

    /// <summary>
    /// Maps the SlotMachine's current scene key to the display name used both as the JSON name and
    /// as the payout-table key; an unknown key throws KeyNotFoundException.
    /// </summary>
    private string GetSeneNameInfoBySceneName(){
        string currScreName = Singleton<SlotMachine>.Instance.currSceneName;

        return this.sceneNameDict[currScreName];
    }
}
