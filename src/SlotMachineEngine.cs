/*
 * Animates the reels of a slot machine. Each column has three strips of symbol cells: two filler
 * strips that cycle past the window one above the other, and an answer strip that carries the
 * result. A spin starts on OnSpinReelActiveEvent, one column every 0.15 s, and the filler strips
 * keep wrapping until OnFinishGenerateAns stores the payout. One second later the answer is
 * written onto the answer strips and every column switches to SHOW_ANS. Update then lets the
 * columns stop in column order, lands each answer strip in the window with a short bounce and a
 * stop sound. Once every column is STOP it raises OnStopSpinReelEvent with the payout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NLog;

public class SlotMachineEngine : MonoBehaviour
{
    private static readonly NLog.Logger _logger =  LoggerFactory.GetLogger("SlotMachineEngine");

    int _maxLine;
    int _maxRow;
    int _maxColumn;
    /// <summary>
    /// Vertical spacing between cells; every cell position, parking height, wrap distance and stop
    /// height is a multiple of it.
    /// </summary>
    [SerializeField] int _rowOffsetPos;
    [SerializeField] int _colOffsetPos;
    [SerializeField] float _colOffsetStartPos;
    [SerializeField] GameObject _numberPrefab;

    /// <summary>
    /// Per-column frame counter for the stop bounce. It rises while the answer strip moves down and
    /// falls while it moves back up; see Update.
    /// </summary>
    int[] countMoveUpDownSlot;
    double _amountofBet;
    int _amountofLine;
    int _amountOfExp;
    float _startRowPosition;
    /// <summary>
    /// Recomputed at the end of Start as ten rows below the rest height; strip one wraps or parks
    /// when it falls to this height.
    /// </summary>
    float _endRowPosition;
    float _startColPosition;
    /// <summary>
    /// Y of the Column1 marker. The answer strip rests here, and all parking, wrap and stop heights
    /// are measured from it.
    /// </summary>
    float _startRowInUIPosition;
    /// <summary>
    /// Parking heights of strips one and two, set by InitPrefabSlotBySetIdx; a strip that stops is
    /// moved back here.
    /// </summary>
    float posStartRol = 0;
    float posStartRol1 = 0;
    /// <summary>
    /// Machine-wide state. In this class a spin goes IDLE, START, STOP and back to IDLE on the next
    /// frame.
    /// </summary>
    public enum SlotState
    {
        SLOT_IDLE = 0,
        SLOT_START = 0x01,
        SLOT_PLAY = 0x02,
        SLOT_STOP = 0x03,
        SLOT_ACTIVE = 0x04,
        SLOT_SHOW_ANIMATE = 0x05
    };

    /// <summary>
    /// Per-column state: MOVING until the answer is ready, then SHOW_ANS, then MOVEDOWN and MOVEUP
    /// for the bounce, and finally STOP.
    /// </summary>
    public enum SlotAnimateState
    {
        SLOT_ANIMATE_IDLE = 0,
        SLOT_ANIMATE_MOVING = 0x01,
        SLOT_ANIAMTE_SHOW_ANS = 0x02,
        SLOT_ANIMATE_MOVEUP = 0x03,
        SLOT_ANIMATE_MOVEDOWN = 0x04,
        SLOT_ANIMATE_STOP = 0x05
    };
    SlotState _stateSlotMachine;
    SlotAnimateState[] _stateAnimateSlotMachine;
    SlotComponant _slotPayline;
    SlotRand _slotRand;
    SlotGenerateAnswer _slotGenAns;
    /// <summary>
    /// Three strips per column: [0] and [1] are the filler strips that cycle, and [2] is the answer
    /// strip with _maxRow + 1 cells.
    /// </summary>
    SlotReelInfo[] _slotReel;

    /// <summary>
    /// Received in OnFinishGenerateAns and passed on with OnStopSpinReelEvent once all columns
    /// stop.
    /// </summary>
    SlotCheckAnswer.SlotPayoutType payoutInfo;

    GALMEZA.Audio.Sound sfxSlotStop5;
    GALMEZA.Audio.Sound sfxSlotStop4;
    GALMEZA.Audio.Sound sfxSlotStop3;
    GALMEZA.Audio.Sound sfxSlotStop2;
    GALMEZA.Audio.Sound sfxSlotStop1;
    GALMEZA.Audio.Sound sfxSlotMove;

    /// <summary>
    /// Listens while enabled. The spin starts on OnSpinReelActiveEvent, and the result arrives on
    /// OnFinishGenerateAnsEvent.
    /// </summary>
    void OnEnable()
    {
        EventManager.AddListener<SlotEvent.OnFinishGenerateAnsEvent>(OnFinishGenerateAns);
        EventManager.AddListener<SlotEvent.OnSpinReelActiveEvent>(StartSpinSlot);
    }

    void OnDisable()
    {
        EventManager.RemoveListener<SlotEvent.OnFinishGenerateAnsEvent>(OnFinishGenerateAns);
        EventManager.RemoveListener<SlotEvent.OnSpinReelActiveEvent>(StartSpinSlot);
    }

    void Start()
    {
        // Layout values come from the slot info of the current scene; max_row sizes each answer
        // column and max_col the number of columns.
        JSONObject slotInfo = Singleton<SlotInfo>.Instance.GetSlotInfo(Singleton<SlotMachine>.Instance.currSceneName);

        _maxLine = (int)slotInfo["max_line"].n;
        _maxRow = (int)slotInfo["max_row"].n;
        _maxColumn = (int)slotInfo["max_col"].n;
        GameObject scriptObj = GameObject.Find("script--SlotRand");
        _slotRand = scriptObj.GetComponent<SlotRand>();
        // SlotRand is initialised before highestNumber is read on the next lines and before any
        // cell picks a random symbol.
        _slotRand.SlotRandInit();

        scriptObj = GameObject.Find("script--GenerateAnswer");
        _slotGenAns = scriptObj.GetComponent<SlotGenerateAnswer>();
        _slotGenAns.InitSlotGenerateAnswer(_slotRand.highestNumber);
        posStartRol = 0;
        posStartRol1 = 0;

        // The reel and state arrays are built here, so a spin event handled before Start has run
        // has nothing to move.
        countMoveUpDownSlot = new int[_maxColumn];
        _slotReel = new SlotReelInfo[3];
        for (int slotRow = 0; slotRow < 3; slotRow++)
        {
            _slotReel[slotRow] = new SlotReelInfo(_maxColumn);
            countMoveUpDownSlot[slotRow] = 0;
        }


        _stateAnimateSlotMachine = new SlotAnimateState[_maxColumn];
        _stateSlotMachine = SlotState.SLOT_IDLE;


        // Scene markers give the reference heights and the first column's x; the Column1 y is the
        // rest height used everywhere below.
        GameObject markerObj = GameObject.Find("Row1");
        _startRowPosition = markerObj.transform.localPosition.y;

        markerObj = GameObject.Find("RowEnd");
        _endRowPosition = markerObj.transform.localPosition.y;

        markerObj = GameObject.Find("Column1");
        _startColPosition = markerObj.transform.localPosition.x;
        _startRowInUIPosition = markerObj.transform.localPosition.y;


        // Strip one parks _maxRow*2+16 rows above the rest height and strip two parks _maxRow+8
        // rows above it, so strip one sits one strip length higher. With 3 rows and spacing 100
        // that is 2200 and 1100.
        int parkingRows = _maxRow * 2 + 16;
        InitPrefabSlotBySetIdx(1, _maxRow + 8, _maxColumn,parkingRows);

        parkingRows = _maxRow + 8;
        InitPrefabSlotBySetIdx(2, _maxRow + 8, _maxColumn,parkingRows);
        // The answer strip has one extra cell: row 0 is a filler above the answer, and rows
        // 1.._maxRow hold the result.
        InitPrefabSlotBySetIdx(3, _maxRow + 1, _maxColumn,0);

        Singleton<SlotMachine>.Instance.IsBackFromMinigameForEngine = false;
        
        InitSound();
        
        // One filler strip length (_maxRow + 8 cells). A wrap puts one filler strip exactly this
        // far above the other so they form one continuous band. With 3 rows and spacing 100 it is
        // 1100, replacing the initial 3388.
        lenghtRoll = _rowOffsetPos * (_maxRow + 8);
        // With a rest height of 0 and spacing 100 this is -1000.
        _endRowPosition = _startRowInUIPosition - (_rowOffsetPos * 10);
        Debug.Log("_endRowPosition :: "+_endRowPosition);
    }
    
    /// <summary>
    /// Fills one strip per column with maxrow symbol cells spaced _rowOffsetPos apart, then places
    /// the strip and stores it in _slotReel[idx-1]. For strips 1 and 2, parkingRows is the parking
    /// height in rows.
    /// </summary>
    void InitPrefabSlotBySetIdx(int idx, int maxrow, int maxcol,int parkingRows)
    {
        float tmpStartColPosition = 0;
        float tmpStartRowPosition = 0;

        
        for (int columIdx = 0; columIdx < maxcol; columIdx++)
        {

            int colIdx = columIdx + 1;
            GameObject columnObj ; 
            // Columns are scene objects named SlotColumn<set>_<column>, both numbers counted from
            // 1.
            columnObj =  GameObject.Find("SlotColumn" + idx + "_" + colIdx);
        
            tmpStartColPosition = _startColPosition + (_colOffsetPos * columIdx);

            for (int rowIdx = 0; rowIdx < maxrow; rowIdx++)
            {
                // Cells extend downward from the strip origin, so the strip's y is the height of
                // its top cell.
                tmpStartRowPosition = _rowOffsetPos * rowIdx * -1;

                GameObject cellObj = GameObject.Instantiate(_numberPrefab);
                cellObj.transform.SetParent(columnObj.transform);
                cellObj.name = "SlotRow" + rowIdx;
                cellObj.transform.localPosition = new Vector3(0, tmpStartRowPosition, columnObj.transform.localPosition.z);
                cellObj.transform.localScale = Vector3.one;
                
                int symbolIdx = _slotRand.RandomNo();
                // When returning from a minigame, the answer strip restores the saved result for
                // rows 1 and up while row 0 stays random. SetAnswerOnslot saves these values.
                if (idx == 3 && Singleton<SlotMachine>.Instance.IsBackFromMinigame && rowIdx >= 1)
                {
                    symbolIdx = Singleton<SlotMachine>.Instance.GetSlotAnswerBeforeBonus(columIdx, rowIdx-1);
                }
                SetSlotImageByIdx(symbolIdx,cellObj,true);
            }

            if (idx == 1)
            {
                posStartRol = _startRowInUIPosition + (_rowOffsetPos * parkingRows);
                _slotReel[0].slotReelList[columIdx] = columnObj;
                // Strip x is the first column's x plus _colOffsetPos per column; y is the parking
                // height for this set.
                columnObj.transform.localPosition = new Vector3(tmpStartColPosition, posStartRol, 0);
            }
            else if (idx == 2)
            {
                
                posStartRol1 = _startRowInUIPosition + (_rowOffsetPos * parkingRows);
                _slotReel[1].slotReelList[columIdx] = columnObj;
                columnObj.transform.localPosition = new Vector3(tmpStartColPosition, posStartRol1, 0);

            }else if (idx == 3)
            {
                _slotReel[2].slotReelList[columIdx] = columnObj;
                // The answer strip starts inside the window at the rest height.
                columnObj.transform.localPosition = new Vector3(tmpStartColPosition,_startRowInUIPosition, 0);
            }

            
        }
    }

    /// <summary>
    /// Shows one symbol on a cell. Indices up to highestNumber map to Number_&lt;idx&gt;, then
    /// Bonus and Scatter are matched by their indices, and any other index maps to Wild. All symbol
    /// children are hidden first, then the chosen one is set to isActive.
    /// </summary>
    void SetSlotImageByIdx(int idx, GameObject obj, bool isActive)
    {
        string name = "Number_1";
        if (idx <= _slotRand.highestNumber)
        {
            name = "Number_" + idx;
        }
        else if (idx == _slotRand.BonusIdx)
        {
            name = "Bonus";
        }
        else if (idx == _slotRand.ScatterIdx)
        {
            name = "Scatter";
        }
        else
        {
            name = "Wild";
        }


        resetSlotImage(obj);
        // GetComponentInChildren<Transform> returns the cell's own transform, so Find looks among
        // its direct children; a missing child is skipped.
        Transform imgTmp = obj.GetComponentInChildren<Transform>().Find(name);
        if (imgTmp != null) imgTmp.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Hides every symbol child of a cell. It walks indices 1 to highestNumber + 3, so all specials
    /// are covered when Bonus, Scatter and Wild take the three indices after the numbers. An index
    /// matching none of them keeps the previous name.
    /// </summary>
    void resetSlotImage(GameObject obj)
    {
        string name = "Number_1";
        for (int idx = 1; idx <= (_slotRand.highestNumber + 3); idx++)
        {
            if (idx <= _slotRand.highestNumber)
            {
                name = "Number_" + idx;
            }
            else if (idx == _slotRand.BonusIdx)
            {
                name = "Bonus";
            }
            else if (idx == _slotRand.ScatterIdx)
            {
                name = "Scatter";
            }
            else if (idx == _slotRand.WildIdx)
            {
                name = "Wild";
            }

            Transform imgTmp = obj.GetComponentInChildren<Transform>().Find(name);
            if (imgTmp != null) imgTmp.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Columns animate only during a spin (START or PLAY); STOP lasts one frame and then falls
        // back to IDLE below.
        if (_stateSlotMachine == SlotState.SLOT_PLAY || _stateSlotMachine == SlotState.SLOT_START)
        {
            for (int slotColumn = 0; slotColumn < _maxColumn; slotColumn++)
            {
                if (_stateAnimateSlotMachine[slotColumn] == SlotAnimateState.SLOT_ANIMATE_MOVING ||
                    _stateAnimateSlotMachine[slotColumn] == SlotAnimateState.SLOT_ANIAMTE_SHOW_ANS)
                {
                    // All three strips advance every frame; each mover does nothing while its
                    // strip's active flag is off.
                    SlotMoveReelOne(slotColumn);
                    SlotMoveReelTwo(slotColumn);
                    SlotMoveReelThree(slotColumn);
                }

                // Stop bounce, entered when SlotMoveReelThree lands the answer strip. Because the
                // down and up blocks run in the same iteration, the counter goes 0, 1, 2 over
                // three downward moves and reaches 3, switching to MOVEUP in that frame. It then
                // counts 3 down to 0 over four upward moves before the strip is snapped back.
                if (_stateAnimateSlotMachine[slotColumn] == SlotAnimateState.SLOT_ANIMATE_MOVEDOWN)
                {
                    _slotReel[2].slotReelList[slotColumn].transform.Translate(0, _slotReel[2].slotSpeed[slotColumn] / 2 * Time.smoothDeltaTime, 0);
                    if (countMoveUpDownSlot[slotColumn] >= 2)
                    {
                        _stateAnimateSlotMachine[slotColumn] = SlotAnimateState.SLOT_ANIMATE_MOVEUP;
                    }
                    countMoveUpDownSlot[slotColumn]++;
                    // Strip two is held at its parking height during the bounce.
                    _slotReel[1].slotReelList[slotColumn].transform.localPosition = new Vector3(_slotReel[1].slotReelList[slotColumn].transform.localPosition.x, posStartRol1, 0);
                }

                if (_stateAnimateSlotMachine[slotColumn] == SlotAnimateState.SLOT_ANIMATE_MOVEUP)
                {
                    _slotReel[2].slotReelList[slotColumn].transform.Translate(0, -1 * _slotReel[2].slotSpeed[slotColumn] / 2 * Time.smoothDeltaTime, 0);
                    if (countMoveUpDownSlot[slotColumn] <= 0)
                    {
                        // The snap removes the drift left by down and up moves, which depend on
                        // frame time and differ in count.
                        _slotReel[2].slotReelList[slotColumn].transform.localPosition = new Vector3(_slotReel[2].slotReelList[slotColumn].transform.localPosition.x, _startRowInUIPosition, 0);
                        _stateAnimateSlotMachine[slotColumn] = SlotAnimateState.SLOT_ANIMATE_STOP;
                        {
                            // Columns 0 to 4 each have their own stop sound; any further column
                            // reuses slot_1.
                            switch (slotColumn)
                            {
                                case 0:
                                    GALMEZA.Audio.AudioManager.Instance.PlaySound("Sound/slot_1", "SFX", Singleton<OptionData>.Instance._data.sfxVol,false);
                                    break;
                                case 1:
                                    GALMEZA.Audio.AudioManager.Instance.PlaySound("Sound/slot_2", "SFX", Singleton<OptionData>.Instance._data.sfxVol,false);
                                    break;
                                case 2:
                                    GALMEZA.Audio.AudioManager.Instance.PlaySound("Sound/slot_3", "SFX", Singleton<OptionData>.Instance._data.sfxVol,false);
                                    break;
                                case 3:
                                    GALMEZA.Audio.AudioManager.Instance.PlaySound("Sound/slot_4", "SFX", Singleton<OptionData>.Instance._data.sfxVol,false);
                                    break;
                                case 4:
                                    GALMEZA.Audio.AudioManager.Instance.PlaySound("Sound/slot_5", "SFX", Singleton<OptionData>.Instance._data.sfxVol,false);
                                    break;
                                default:
                                    GALMEZA.Audio.AudioManager.Instance.PlaySound("Sound/slot_1", "SFX", Singleton<OptionData>.Instance._data.sfxVol,false);
                                    break;
                            }

                        }
                    }
                    countMoveUpDownSlot[slotColumn]--;
                }
            }

            // The spin ends only when every column is STOP; the state check makes the stop event
            // fire once per spin.
            bool isAnyColumnMoving = false;
            for (int slotColumn = 0; slotColumn < _maxColumn; slotColumn++)
            {
                if (_stateAnimateSlotMachine[slotColumn] != SlotAnimateState.SLOT_ANIMATE_STOP)
                {
                    isAnyColumnMoving = true;
                }
            }
            if (!isAnyColumnMoving && _stateSlotMachine != SlotState.SLOT_STOP)
            {

                _stateSlotMachine = SlotState.SLOT_STOP;
                if(sfxSlotMove != null)GALMEZA.Audio.AudioManager.Instance.StopSound(sfxSlotMove.name);
                payoutInfo.PrintInfo();
                // Carries the payout stored by OnFinishGenerateAns.
                EventManager.QueueEvent<SlotEvent.OnStopSpinReelEvent>(new SlotEvent.OnStopSpinReelEvent(payoutInfo));
            }
        }
        else if (_stateSlotMachine == SlotState.SLOT_STOP)
        {
            _stateSlotMachine = SlotState.SLOT_IDLE;
        }
    }

    /// <summary>
    /// Overwritten in Start with _rowOffsetPos * (_maxRow + 8).
    /// </summary>
    int lenghtRoll = 3388;

    //ReelOne จะเป็น Reel ที่แสดงลูกบน
    void SlotMoveReelOne(int col)
    {
        // Strip one falls until its y reaches _endRowPosition. While the column is MOVING it wraps
        // to one strip length above strip two and keeps going. In SHOW_ANS it parks at
        // posStartRol: in column 0 at once, in later columns only when no earlier column's strip
        // one is still active, so columns stop in order.
        float checkMovePos = 0;
        if (_slotReel[0].slotReelActive[col])
        {
            _slotReel[0].slotReelList[col].transform.Translate(0, _slotReel[0].slotSpeed[col] * Time.smoothDeltaTime, 0);
            checkMovePos = _slotReel[0].slotReelList[col].transform.localPosition.y;

            if (checkMovePos <= _endRowPosition && _slotReel[0].slotReelActive[col])
            {
                if (_stateAnimateSlotMachine[col] == SlotAnimateState.SLOT_ANIAMTE_SHOW_ANS)
                {
                    if (col>0)
                    {
                        // เช็คว่า Reelเดิม หยุดหมุนยัง ถ้ายังจะหยุดที่ปลายทางที่ต้องการ
                        if (!CheckIsReelSpinByCol(0,col))
                        {
                            _slotReel[0].slotReelActive[col] = false;
                            _slotReel[0].slotReelList[col].transform.localPosition = new Vector3(_slotReel[0].slotReelList[col].transform.localPosition.x, posStartRol, _slotReel[0].slotReelList[col].transform.localPosition.z);
                        }
                        else
                        {
                            _slotReel[0].slotReelList[col].transform.localPosition = new Vector3(_slotReel[1].slotReelList[col].transform.localPosition.x, _slotReel[1].slotReelList[col].transform.localPosition.y + lenghtRoll, _slotReel[1].slotReelList[col].transform.localPosition.z);
                            // SlotMoveReelTwo runs later in this frame, so this extra step matches
                            // the move strip two is about to make when both use the same speed.
                            _slotReel[0].slotReelList[col].transform.Translate(0, _slotReel[0].slotSpeed[col] * Time.smoothDeltaTime, 0);
                        }
                    }
                    else
                    {
                        _slotReel[0].slotReelActive[col] = false;
                        _slotReel[0].slotReelList[col].transform.localPosition = new Vector3(_slotReel[0].slotReelList[col].transform.localPosition.x, posStartRol, _slotReel[0].slotReelList[col].transform.localPosition.z);
                    }

                }
                else
                {
                    // วนลูปจะเอามาไว้ด้านล่าง
                    _slotReel[0].slotReelList[col].transform.localPosition = new Vector3(_slotReel[1].slotReelList[col].transform.localPosition.x, _slotReel[1].slotReelList[col].transform.localPosition.y + lenghtRoll, _slotReel[1].slotReelList[col].transform.localPosition.z);
                    _slotReel[0].slotReelList[col].transform.Translate(0, _slotReel[0].slotSpeed[col] * Time.smoothDeltaTime, 0);
                }
                

            }



        }
    }

    /// <summary>
    /// Moves strip two and runs two checks each frame. Near the top of the window it launches the
    /// answer strip above itself, once the column is in SHOW_ANS and no earlier column's strip one
    /// is spinning. At the bottom of the window it either parks (answer shown, earlier columns
    /// stopped) or wraps above strip one.
    /// </summary>
    void SlotMoveReelTwo(int col)
    {
        float checkMovePos = 0;
        if (_slotReel[1].slotReelActive[col])
        {
            _slotReel[1].slotReelList[col].transform.Translate(0, _slotReel[1].slotSpeed[col] * Time.smoothDeltaTime, 0);
            checkMovePos = _slotReel[1].slotReelList[col].transform.localPosition.y;
            float tmpHeighestPositionToShowReelThree = _startRowInUIPosition + (_maxRow + 8);
            if (checkMovePos <= tmpHeighestPositionToShowReelThree)
            {
                if (!_slotReel[2].slotReelActive[col])
                {
                    if (!CheckIsReelSpinByCol(0, col))
                    {
                        if (_stateAnimateSlotMachine[col] == SlotAnimateState.SLOT_ANIAMTE_SHOW_ANS)
                        {
                            // Places the answer strip above strip two by the answer strip's height
                            // plus half a row, using integer division. With 3 rows and spacing 100
                            // that is 400 + 50 = 450 above.
                            float tmpPositinToShowReelThree = checkMovePos + ((_rowOffsetPos * (_maxRow + 1)) + (_rowOffsetPos / 2));
                            // Starts the landing pass in SlotMoveReelThree, where slotCountSpin is
                            // 1 after its first pass parked it.
                            _slotReel[2].slotReelActive[col] = true;
                            _slotReel[2].slotReelList[col].transform.localPosition = new Vector3(_slotReel[2].slotReelList[col].transform.localPosition.x, tmpPositinToShowReelThree, 0);
                        }
                        
                    }
                }
            }


            // Bottom of the window: _maxRow rows below the rest height.
            float tmpCalEndPoint = _startRowInUIPosition - ((_rowOffsetPos) * _maxRow);
            if (checkMovePos <= tmpCalEndPoint)
            {
                if (_slotReel[1].slotReelActive[col])
                {
                    // เช็คว่า จะต้องหยุดที่ Reelหลักหรือยัง ถ้ายังจะเลื่อนให้ box ด้้านบนขึ้นมารอ, ถ้าหยุดแล้วย้ายมาด้านบน
                    bool _isCheckReelOneSpin = CheckIsReelSpinByCol(0, col);
                    if (_stateAnimateSlotMachine[col] == SlotAnimateState.SLOT_ANIAMTE_SHOW_ANS && !_isCheckReelOneSpin)
                    {
                        _slotReel[1].slotReelActive[col] = false;
                        _slotReel[1].slotReelList[col].transform.localPosition = new Vector3(_slotReel[1].slotReelList[col].transform.localPosition.x, posStartRol1, 0);
                    }
                    else
                    {
                        // Wraps to one strip length above strip one, mirroring SlotMoveReelOne.
                        _slotReel[1].slotReelList[col].transform.localPosition = new Vector3(_slotReel[0].slotReelList[col].transform.localPosition.x, _slotReel[0].slotReelList[col].transform.localPosition.y + lenghtRoll, _slotReel[0].slotReelList[col].transform.localPosition.z);
                    }
                }


            }

        }
    }
    /// <summary>
    /// Moves the answer strip through two passes counted in slotCountSpin, which must be 0 when a
    /// spin starts. Pass one carries the previous result out of the window and parks it once it is
    /// _maxRow*2+1 rows below the rest height. Pass two is launched by SlotMoveReelTwo; it lands
    /// the strip on the rest height and starts the bounce.
    /// </summary>
    void SlotMoveReelThree(int col)
    {
        float checkMovePos = 0;
        if (_slotReel[2].slotReelActive[col])
        {
            _slotReel[2].slotReelList[col].transform.Translate(0, _slotReel[2].slotSpeed[col] * Time.smoothDeltaTime, 0);
            checkMovePos = _slotReel[2].slotReelList[col].transform.localPosition.y;

            float tmpFixPositionToReelThreeIsIdle = _startRowInUIPosition - ((_rowOffsetPos) * ((_maxRow * 2) + 1));
            if (checkMovePos < tmpFixPositionToReelThreeIsIdle && _slotReel[2].slotCountSpin[col] == 0)
            {
                // Parks at strip one's parking height and stays inactive until SlotMoveReelTwo
                // relaunches it.
                _slotReel[2].slotReelList[col].transform.localPosition = new Vector3(_slotReel[2].slotReelList[col].transform.localPosition.x,posStartRol, 0);
                _slotReel[2].slotReelActive[col] = false;
                _slotReel[2].slotCountSpin[col] = _slotReel[2].slotCountSpin[col] + 1;
            }
            else if (checkMovePos < _startRowInUIPosition && _slotReel[2].slotCountSpin[col] == 1)
            {

                _slotReel[2].slotReelList[col].transform.localPosition = new Vector3(_slotReel[2].slotReelList[col].transform.localPosition.x, _startRowInUIPosition, 0);
                _slotReel[2].slotReelList[col].transform.localScale = Vector3.one;
                _slotReel[2].slotReelActive[col] = false;
                // The bounce block in Update follows the mover calls, so it starts in this same
                // frame.
                _stateAnimateSlotMachine[col] = SlotAnimateState.SLOT_ANIMATE_MOVEDOWN;
                _slotReel[2].slotCountSpin[col] = _slotReel[2].slotCountSpin[col] + 1;
            }
        }
    }

    /// <summary>
    /// Tells whether a column must wait. For column 0 it returns that column's own flag; otherwise
    /// it returns true when any earlier column of the given strip is still active. For example, col
    /// 3 checks columns 0, 1 and 2.
    /// </summary>
    bool CheckIsReelSpinByCol(int reelNo,int col)
    {
        if (col == 0)
        {
            return _slotReel[reelNo].slotReelActive[0];
        }

        for (int idx = 0; idx < col; idx++)
        {
            if (_slotReel[reelNo].slotReelActive[idx])
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Activates all three strips of a column after the delay, then chains itself for the next
    /// column, so column k starts k × delay after column 0. With 5 columns and 0.15 s the last
    /// column starts at 0.6 s.
    /// </summary>
    IEnumerator SlotMoveWithDelay(int idx, float delay)
    {
        yield return new WaitForSeconds(delay);
        _slotReel[0].slotReelActive[idx] = true;
        _slotReel[1].slotReelActive[idx] = true;
        _slotReel[2].slotReelActive[idx] = true;
        if (idx < (_maxColumn - 1))
        {
            StartCoroutine(SlotMoveWithDelay(idx + 1, delay));
        }
    }

    /// <summary>
    /// Writes the result onto one column's answer strip. Row 0 gets a random filler, and rows
    /// 1.._maxRow get answer (col, row - 1). Each answer is also saved in SlotMachine so Start can
    /// rebuild the strip after a minigame.
    /// </summary>
    void SetAnswerOnslot(int col)
    {
        string cellName;
        SlotAnswerInfo answerInfo = _slotGenAns.GetAnswerInfo();
        int IdxAns = 0;
        for (int row = 0; row < (_maxRow + 1); row++)
        {
            cellName = "SlotRow" + row;
            Transform cellTransform = _slotReel[2].slotReelList[col].GetComponentInChildren<Transform>().Find(cellName);
            if (row > 0)
            {
                IdxAns = answerInfo.GetAnswerList(col, row - 1);
                Singleton<SlotMachine>.Instance.SetSlotAnswerBeforeBonus(col, row - 1, IdxAns);

            }
            else
            {
                IdxAns = _slotRand.RandomNo();
            }
            SetSlotImageByIdx(IdxAns, cellTransform.gameObject, true);

        }
    }
    public void StartSpinSlot(SlotEvent.OnSpinReelActiveEvent tEvent)
    {
        EventManager.QueueEvent(new SlotEvent.OnStopAllLineAnimation());
        
        Singleton<SlotMachine>.Instance.slotMoneyBeforeSpin = Singleton<SlotUserManager>.Instance._userData.coin;
        // Looping move sound, stopped in Update once all columns are STOP.
        sfxSlotMove = GALMEZA.Audio.AudioManager.Instance.PlaySound("Sound/slot_move", "SFX_MOVE", Singleton<OptionData>.Instance._data.sfxVol,true);
        sfxSlotMove.Play();
        
        Singleton<SlotMachine>.Instance.slotMoneyTotalPaided = 0;
        if (_slotPayline == null) _slotPayline = new SlotComponant(_maxLine, _maxColumn);
        _logger.Trace("StartSpinSlot", NLog.MsgColor.red);

        int line = Singleton<SlotUserManager>.Instance.GetSlotLine();
        Singleton<SlotMachine>.Instance.slotWin = 0;
        _logger.Trace("Call OnSetTotalWin", NLog.MsgColor.yellow);
        EventManager.QueueEvent<SlotInfoEvent.OnSetTotalWin>(new SlotInfoEvent.OnSetTotalWin(0));

        // The result is handled in OnFinishGenerateAns; until that runs, every column stays MOVING
        // and its filler strips keep wrapping.
        _slotGenAns.RollAnswerSlot(line);

        for (int slotColumn = 0; slotColumn < _maxColumn; slotColumn++)
        {
            countMoveUpDownSlot[slotColumn] = 0;
            _stateAnimateSlotMachine[slotColumn] = SlotAnimateState.SLOT_ANIMATE_MOVING;
        }
        _stateSlotMachine = SlotState.SLOT_START;

        // SlotMoveReelThree relies on slotCountSpin starting each spin at 0, and the activation
        // below has to follow these resets.
        _slotReel[0].ResetValue();
        _slotReel[1].ResetValue();
        _slotReel[2].ResetValue();

        // Column 0 starts now; the coroutine starts columns 1 onward, one delay apart.
        _slotReel[0].slotReelActive[0] = true;
        _slotReel[1].slotReelActive[0] = true;
        _slotReel[2].slotReelActive[0] = true;

        StartCoroutine(SlotMoveWithDelay(1, 0.15f));
        EventManager.QueueEvent(new SlotReelCoinEvent.CalculateSpendMoney(line));
    }

    /// <summary>
    /// Stores the win and adds the round's free spins to both the remaining and the total count;
    /// for example, 2 remaining plus 3 won gives 5. The payout is kept for the stop event, and the
    /// answer is shown after a delay.
    /// </summary>
    public void OnFinishGenerateAns(SlotEvent.OnFinishGenerateAnsEvent events)
    {
        Singleton<SlotMachine>.Instance.slotWin = events._payoutInfo.point;
        int freeSpin = Singleton<SlotMachine>.Instance.freeSpin;
        freeSpin = freeSpin + events.countFreeSpin;
        Singleton<SlotMachine>.Instance.freeSpin = freeSpin;
        Singleton<SlotMachine>.Instance.slotAmountOfFreeSpin = events.countFreeSpin;
        Singleton<SlotMachine>.Instance.slotTotalFreeSpin += events.countFreeSpin;
        
        Singleton<SlotUserManager>.Instance.SetFreeSpinTotal(Singleton<SlotMachine>.Instance.slotTotalFreeSpin);
        Singleton<SlotUserManager>.Instance.SetFreeSpinCount(Singleton<SlotMachine>.Instance.freeSpin);
        Debug.LogError("OnFinishGenerate Answer Count Freespin:: "+events.countFreeSpin +"   "+ freeSpin);
        
        payoutInfo = events._payoutInfo;
        StartCoroutine(WaitForShowAns());
    }


    /// <summary>
    /// The reels keep spinning for at least this second. Then every column enters SHOW_ANS and gets
    /// its answer, and from then on the movers may stop the strips.
    /// </summary>
    IEnumerator WaitForShowAns()
    {
        yield return new WaitForSeconds(1f);
        for (int slotColumn = 0; slotColumn < _maxColumn; slotColumn++)
        {
            _stateAnimateSlotMachine[slotColumn] = SlotAnimateState.SLOT_ANIAMTE_SHOW_ANS;
            SetAnswerOnslot(slotColumn);
        }
        
        Singleton<SlotUserManager>.Instance.SetFreeSpinCount(Singleton<SlotMachine>.Instance.freeSpin);
    }

    /// <summary>
    /// Returns a column's answer strip, where the result symbols are shown.
    /// </summary>
    public GameObject GetSlotReelByCol(int col)
    {
        if (_slotReel[2] == null) Debug.Log("Slot Reeel 2 NotFound ");
        return _slotReel[2].slotReelList[col];
    }

    /// <summary>
    /// Same mapping as SetSlotImageByIdx, but it checks Scatter before Bonus and maps Wild only
    /// when WildIdx is positive and the index is at least WildIdx. Returns an empty name when
    /// nothing matches.
    /// </summary>
    public string GetSymbolNameBySymbolIdx(int idxAns)
    {
        string symbolName = string.Empty;
        if (idxAns <= _slotRand.highestNumber)
        {
            symbolName = "Number_" + idxAns;
        }
        else if (idxAns == _slotRand.ScatterIdx)
        {
            symbolName = "Scatter";
        }
        else if (idxAns == _slotRand.BonusIdx)
        {
            symbolName = "Bonus";
        }
        else if (idxAns >= _slotRand.WildIdx && _slotRand.WildIdx > 0 )
        {
            symbolName = "Wild";
        }
        return symbolName;
    }

    //Sound
    void InitSound()
    {
    }

    void MapSound(Transform soundCont, ref AudioSource player)
    {
    }
}
