/*
 * Drives the payline display for the slot reels: it keeps the "line1".."lineN" children of
 * "Panel_line" and switches reel icons between their "idle" child and their animated children for
 * winning symbols. InitReelAnimateLine must run first, since it fills the line cache and finds the
 * answer checker and the engine that the other methods use. Each show method starts iTween value
 * tweens whose onupdate callbacks, resolved by name on this GameObject, read per-line answers from
 * SlotCheckAnswer. After the full-line pass completes, a loop keeps cycling through the lines,
 * driven by the shared fields nextLineIdx, startLineLoopIdx and isStopLoopLine, until
 * HideShowAnswer sets the stop flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NLog;

public class SlotReelAniamateLineController : MonoBehaviour {

    private static readonly NLog.Logger _logger = NLog.LoggerFactory.GetLogger("SlotReelAniamateLineController", NLog.LogLevel.Unassigned);

    /// <summary>
    /// Number of payline objects, from "line1" through "line{maxLine}"; it also bounds every answer
    /// index that is scanned.
    /// </summary>
    private int maxLine;
    private GameObject lineRoot;

    private Dictionary<string, GameObject> _frameList;
    /// <summary>
    /// Zero-based line index mapped to the object named "line{index+1}", so key 0 holds "line1".
    /// </summary>
    private Dictionary<int, GameObject> _lineList;

    private SlotCheckAnswer _slotCheckAns;

    /// <summary>
    /// Line that the single-line tween callbacks act on; the loop coroutines set it before they
    /// start a tween.
    /// </summary>
    private int nextLineIdx;
    /// <summary>
    /// Where the next loop step resumes its scan, one past the last line shown; a value of maxLine
    /// or more ends the current pass.
    /// </summary>
    private int startLineLoopIdx;

    private SlotMachineEngine _slotEngine;

    private int _maxRow;
    private int _maxCol;

    /// <summary>
    /// Checked at the start of each loop step, so setting it to true ends a running cycle at its
    /// next step.
    /// </summary>
    private bool isStopLoopLine;

    // Use this for initialization
    void Start() {
    }

    void OnEnable() {
        // Listeners are added here and removed in OnDisable, so events are handled only while this
        // component is enabled.
        EventManager.AddListener<SlotEvent.OnStopAllLineAnimation>(StopAllLineAnimation);
        EventManager.AddListener<SlotEvent.OnShowLineByAmount>(ShowLineEventByAmountLine);
    }

    void OnDisable() {
        EventManager.RemoveListener<SlotEvent.OnStopAllLineAnimation>(StopAllLineAnimation);
        EventManager.RemoveListener<SlotEvent.OnShowLineByAmount>(ShowLineEventByAmountLine);
    }

    /// <summary>
    /// The scene must contain "script--CheckAnswer", "script--GameEngine" and "Panel_line"; if a
    /// Find returns null, the chained GetComponent call throws.
    /// </summary>
    public void InitReelAnimateLine(int MaxRow, int MaxCol, int tmaxLine) {
        maxLine = tmaxLine;
        _maxRow = MaxRow;
        _maxCol = MaxCol;
        _slotCheckAns = GameObject.Find("script--CheckAnswer").GetComponent<SlotCheckAnswer>();
        _frameList = new Dictionary<string, GameObject>();
        _lineList = new Dictionary<int, GameObject>();

        lineRoot = GameObject.Find("Panel_line");

        nextLineIdx = 0;
        startLineLoopIdx = 0;
        isStopLoopLine = true;
        _slotEngine = GameObject.Find("script--GameEngine").GetComponent<SlotMachineEngine>();
        string nameLine = string.Empty;


        // Every "line1".."line{maxLine}" must be a direct child of Panel_line, because a null
        // lookup fails on .gameObject; each line starts hidden.
        for (int i = 1; i <= maxLine; i++) {
            nameLine = "line" + i;
            GameObject objLine = GetChildGameObjectByName(lineRoot, nameLine).gameObject;
            objLine.SetActive(false);
            _lineList.Add(i - 1, objLine);
        }
        // Ends by showing as many lines as the user has selected.
        ShowLineByAmountLine(Singleton<SlotUserManager>.Instance.GetSlotLine());
    }

    private GameObject GetFrameGameObjectByIdx(int col, int row) {
        string nameFrame = "row" + row + "_col" + col;
        GameObject obj = null;
        if (_frameList.ContainsKey(nameFrame)) {
            obj = _frameList[nameFrame];
        } else {
            Debug.LogError("Frame Row :: " + row + "  Col :: " + col + "  Not Found !!!!!");
        }
        return obj;
    }

    private GameObject GetLineGameObjectByIdx(int idx) {
        GameObject obj = null;
        if (_lineList.ContainsKey(idx)) {
            obj = _lineList[idx];
        } else {
            Debug.LogError("Line Idx ::" + idx + " Not found !!!!!");
        }
        return obj;
    }

    public void HideAllLine() {
        // Deactivates every direct child of Panel_line, not only the cached lines, then puts every
        // reel icon back to idle.
        foreach (Transform obj in lineRoot.transform) {
            obj.gameObject.SetActive(false);
        }

        AnimateAllIconBy(false);
    }

    void StopAllLineAnimation(SlotEvent.OnStopAllLineAnimation tEvenet) {
        HideShowAnswer();
    }

    public void HideShowAnswer() {
        // iTween.Stop() with no target stops all tweens in the scene, so no pending onupdate
        // callback can turn a line back on after the hide below.
        iTween.Stop();
        isStopLoopLine = true;
        HideAllLine();
    }

    public void ShowLineByAmountLine(int tamountLine) {
        GameObject _lineRoot = GameObject.Find("Panel_line");
        string nameLine = string.Empty;

        HideAllLine();
        for (int i = 1; i <= maxLine; i++) {
            nameLine = "line" + i;
            GameObject objLine = GetChildGameObjectByName(_lineRoot, nameLine).gameObject;
            if (i <= tamountLine) {
                objLine.SetActive(true);
            } else {
                objLine.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same as ShowLineByAmountLine, but it first stops running tweens and the loop, and takes the
    /// count from the event's _line.
    /// </summary>
    public void ShowLineEventByAmountLine(SlotEvent.OnShowLineByAmount tEvent) {
        GameObject _lineRoot = GameObject.Find("Panel_line");
        string nameLine = string.Empty;
        HideShowAnswer();
        for (int i = 1; i <= maxLine; i++) {
            nameLine = "line" + i;
            GameObject objLine = GetChildGameObjectByName(_lineRoot, nameLine).gameObject;
            if (i <= tEvent._line) {
                objLine.SetActive(true);
            } else {
                objLine.SetActive(false);
            }
        }
    }

    private IEnumerator WaitForHideAllLine() {
        yield return new WaitForSeconds(1f);

        HideShowAnswer();
    }


    //show line
    private IEnumerator BaseShowLine(string updateCallBack, string completeCallback) {
        float _time = 0.5f;

        iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", _time, "easetype", "easeInOutQuad", "onupdate", updateCallBack));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", _time, "delay", _time, "easetype", "easeInOutQuad", "onupdate", updateCallBack));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", _time, "delay", _time * 2, "easetype", "easeInOutQuad", "onupdate", updateCallBack));

        yield return new WaitForSeconds(_time);

        // The oncomplete key is added only when a callback name is given; otherwise the fade-out
        // just ends.
        if (!string.IsNullOrEmpty(completeCallback)) {
            iTween.ValueTo(gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", _time, "delay", _time * 2, "easetype", "easeInOutQuad", "oncomplete", completeCallback, "onupdate", updateCallBack));
        } else {
            iTween.ValueTo(gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", _time, "delay", _time * 2.0f, "easetype", "easeInOutQuad", "onupdate", updateCallBack));
        }
    }

    public void ShowAllLineNormalVersion() {
        StartCoroutine(BaseShowLine("setAlphaWithoutLine", "OnCompleteShowLineNormal"));
    }

    /// <summary>
    /// Adds a fourth fade-in from 2.4 to 2.9 s, after the base fade-out ends at 2.0 s; the loop
    /// steps that call this wait 2.5 s.
    /// </summary>
    public void ShowLineByLineNormalVersion() {
        StartCoroutine(BaseShowLine("setAlphaByLineIdx", string.Empty));

        iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.5f, "delay", 2.4f, "easetype", "easeInOutQuad", "onupdate", "setAlphaByLineIdx"));
    }

    public void ShowLineByLineWithFrameNormalVersion() {
        StartCoroutine(BaseShowLine("setAlphaByLineIdxWithFrame", string.Empty));

        iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.5f, "delay", 2.4f, "easetype", "easeInOutQuad", "onupdate", "setAlphaByLineIdxWithFrame"));
    }

    public void ShowLineEndGameFastVersion() {
        StartCoroutine(BaseShowLine("setAlpha", "OnCompleteShowLine"));
    }

    public void ShowLineEndGameFastVersionForBonusGame() {
        StartCoroutine(BaseShowLine("setAlpha", "OnCompleteShowLineBonus"));
    }

    public void ShowLineEndGameForBonusGame() {
        _logger.Trace("ShowLineEndGameForBonusGame", NLog.MsgColor.blue);
        HideAllLine();
        StartCoroutine(BaseShowLine("setAlphaForBonusGame", "OnCompleteShowLineBonus"));
    }

    /// <summary>
    /// The tween value is not used; every active line's icons are animated on each update, and the
    /// line objects stay as they are.
    /// </summary>
    private void setAlphaWithoutLine(float newValue) {
        for (int i = 0; i < maxLine; i++) {
            Answers tans = _slotCheckAns.GetAnswerList(i);
            if (tans.lineActive) {
                AnimateAnswerIconByLineIdx(i, tans, true);
            }
        }
    }

    /// <summary>
    /// Shows the line object and animates the icons of every line whose lineActive is set;
    /// visibility is only on or off, so the tween value acts as a timer.
    /// </summary>
    private void setAlpha(float newValue) {
        for (int i = 0; i < maxLine; i++) {
            Answers tans = _slotCheckAns.GetAnswerList(i);
            if (tans.lineActive) {
                SetLineValueByLineIdx(i, newValue, tans.lineActive);
                AnimateAnswerIconByLineIdx(i, tans, true);
            }
        }
    }

    /// <summary>
    /// Acts on nextLineIdx alone: the line is shown or hidden according to its lineActive, and its
    /// icons are animated either way.
    /// </summary>
    private void setAlphaByLineIdxWithFrame(float newValue) {
        Answers tans = _slotCheckAns.GetAnswerList(nextLineIdx);
        SetLineValueByLineIdx(nextLineIdx, newValue, tans.lineActive);
        AnimateAnswerIconByLineIdx(nextLineIdx, tans, true);
    }

    private void setAlphaByLineIdx(float newValue) {
        Answers tans = _slotCheckAns.GetAnswerList(nextLineIdx);
        SetLineValueByLineIdx(nextLineIdx, newValue, tans.lineActive);
        AnimateAnswerIconByLineIdx(nextLineIdx, tans, true);
    }

    /// <summary>
    /// Same as setAlpha, but it selects lines by lineBonusActive.
    /// </summary>
    private void setAlphaForBonusGame(float newValue) {
        for (int i = 0; i < maxLine; i++) {
            Answers tans = _slotCheckAns.GetAnswerList(i);
            if (tans.lineBonusActive) {
                SetLineValueByLineIdx(i, newValue, tans.lineBonusActive);
                AnimateAnswerIconByLineIdx(i, tans, true);
            }
        }
    }


    /// <summary>
    /// The dictionary indexer throws for an index outside 0..maxLine-1; the returned color is
    /// always white, and no caller shown uses it.
    /// </summary>
    private Color SetLineValueByLineIdx(int idx, float newValue, bool isActive) {
        GameObject _obj = _lineList[idx];
        if (isActive) {
            _obj.SetActive(true);
        } else {
            _obj.SetActive(false);
        }

        return Color.white;
    }

    /// <summary>
    /// Completion is passed on by queueing an event for other listeners.
    /// </summary>
    private void OnCompleteShowLine() {
        EventManager.QueueEvent(new SlotEvent.OnCompleteShowFastLineEvent());
    }

    private void OnCompleteShowLineBonus() {
        EventManager.QueueEvent(new SlotEvent.OnCompleteShowLineBonusEvent());
    }

    private void OnCompleteShowLineNormal() {
        isStopLoopLine = false;

        nextLineIdx = 0;
        startLineLoopIdx = 0;
        StartCoroutine(OnLoopShowLine());
    }

    private IEnumerator OnLoopShowLineByLine() {
        if (!isStopLoopLine) {
            HideAllLine();

            bool _isHaveActiveLine = false;
            if (startLineLoopIdx >= maxLine) {
                nextLineIdx = 0;
                startLineLoopIdx = 0;
                // When the pass is done, the full-line pass runs again; its completion starts
                // OnLoopShowLine, so the cycle repeats.
                ShowAllLineNormalVersion();
            } else {
                for (int i = startLineLoopIdx; i < maxLine; i++) {
                    Answers tans = _slotCheckAns.GetAnswerList(i);
                    if (tans.lineActive) {
                        startLineLoopIdx = i + 1;
                        nextLineIdx = i;
                        ShowLineByLineNormalVersion();
                        _isHaveActiveLine = true;
                        break;
                    }
                }

                if (_isHaveActiveLine) {
                    yield return new WaitForSeconds(2.5f);
                    StartCoroutine(OnLoopShowLineByLine());
                    _isHaveActiveLine = false;
                } else {
                    // No active line was found from here, so it steps forward and recurses at
                    // once, with no wait; these calls repeat until startLineLoopIdx reaches
                    // maxLine and the reset branch runs.
                    startLineLoopIdx++;
                    StartCoroutine(OnLoopShowLineByLine());
                }
            }
        }
    }

    /// <summary>
    /// Same stepping as OnLoopShowLineByLine, but each line is shown with the frame variant, and
    /// when the pass ends it hands over to OnLoopShowLineByLine instead of the full-line pass.
    /// </summary>
    private IEnumerator OnLoopShowLine() {
        if (!isStopLoopLine) {
            HideAllLine();

            bool _isHaveActiveLine = false;
            if (startLineLoopIdx >= maxLine) {
                nextLineIdx = 0;
                startLineLoopIdx = 0;
                StartCoroutine(OnLoopShowLineByLine());
            } else {
                for (int i = startLineLoopIdx; i < maxLine; i++) {
                    Answers tans = _slotCheckAns.GetAnswerList(i);
                    if (tans.lineActive) {
                        startLineLoopIdx = i + 1;
                        nextLineIdx = i;
                        ShowLineByLineWithFrameNormalVersion();
                        _isHaveActiveLine = true;
                        break;
                    }
                }

                if (_isHaveActiveLine) {
                    yield return new WaitForSeconds(2.5f);
                    StartCoroutine(OnLoopShowLine());
                    _isHaveActiveLine = false;
                } else {
                    startLineLoopIdx++;
                    StartCoroutine(OnLoopShowLine());
                }
            }
        }
    }

    /// <summary>
    /// showAnsInColRow holds zero-based (column, row) pairs that become one-based here; a pair with
    /// a negative part is skipped.
    /// </summary>
    public void ShowFrameByLineIdx(Answers tAns, bool isActive, Color tColor) {
        Vector2[] tframeIdx = tAns.showAnsInColRow;

        for (int i = 0; i < tframeIdx.Length; i++) {
            int row = (int)tframeIdx[i].y + 1;
            int col = (int)tframeIdx[i].x + 1;

            if (tframeIdx[i].y >= 0 && tframeIdx[i].x >= 0) {
                setFrameActiveByRowCol(col, row, tColor, isActive);
            }
        }
    }


    public void setFrameActiveByRowCol(int col, int row, Color tcolor, bool isActive) {
    }

    /// <summary>
    /// Walks numberObj to "SlotRow{row+1}", then to its first active child, which is the symbol
    /// shown there, and within that child to "idle" and to a child with the same name; activating
    /// swaps idle off and the animated child on, and deactivating reverses this.
    /// </summary>
    public void SetAniamteIcon(string symbolName, bool isActive, int row, GameObject numberObj) {
        int nRow = row + 1;

        string Path = "SlotRow" + nRow;

        // Only the last two lookups are null-checked; a missing SlotRow child or one with no
        // active child throws here.
        Transform tag_SlotReelRolID = GetChildGameObjectByName(numberObj, Path);

        Path = GetActiveChildGameObjectName(tag_SlotReelRolID.gameObject);

        Transform tag_SlotIconChild = GetChildGameObjectByName(tag_SlotReelRolID.gameObject, Path);

        Transform tag_SlotIconIdleObj = GetChildGameObjectByName(tag_SlotIconChild.gameObject, "idle");
        Transform tag_SlotIconAniObj = GetChildGameObjectByName(tag_SlotIconChild.gameObject, Path);

        if (isActive) {
            if (tag_SlotIconIdleObj != null) {
                tag_SlotIconIdleObj.gameObject.SetActive(false);
            }
            if (tag_SlotIconAniObj != null) {
                tag_SlotIconAniObj.gameObject.SetActive(true);
            }
        } else {
            if (tag_SlotIconIdleObj != null) {
                tag_SlotIconIdleObj.gameObject.SetActive(true);
            }
            if (tag_SlotIconAniObj != null) {
                tag_SlotIconAniObj.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// For each winning position with a column of 0 or more, the icon at that column's reel and row
    /// is toggled; positions with a negative column are skipped.
    /// </summary>
    public void AnimateAnswerIconByLineIdx(int lineIdx, Answers tAns, bool isActive) {
        Vector2 ansColRow = Vector2.zero;
        string tagTypeSymbol = _slotEngine.GetSymbolNameBySymbolIdx(tAns.symbol);
        for (int i = 0; i < tAns.showAnsInColRow.Length; i++) {
            ansColRow = tAns.showAnsInColRow[i];
            if ((int)ansColRow.x >= 0) {
                // animate winning symbol
                GameObject numberObj = _slotEngine.GetSlotReelByCol((int)ansColRow.x);
                SetAniamteIcon(tagTypeSymbol, isActive, (int)ansColRow.y, numberObj);
            }
        }
    }

    /// <summary>
    /// Same as AnimateAnswerIconByLineIdx, but over the scatter positions held by the answer
    /// checker.
    /// </summary>
    public void AnimateScatterAnswerBy(bool isActive) {
        Vector2 scatterColRow;
        for (int i = 0; i < _slotCheckAns._slotScatterInfo._slotScatterInColRow.Count; i++) {
            scatterColRow = _slotCheckAns._slotScatterInfo._slotScatterInColRow[i];
            if ((int)scatterColRow.x >= 0) {
                // animate winning symbol
                GameObject numberObj = _slotEngine.GetSlotReelByCol((int)scatterColRow.x);
                SetAniamteIcon("Scatter", isActive, (int)scatterColRow.y, numberObj);
            }
        }
    }

    //*** animate all ***//
    public void AnimateAllIconBy(bool isActive) {
        for (int col = 0; col < _maxCol; col++) {
            for (int row = 0; row < _maxRow; row++) {
                GameObject numberObj = _slotEngine.GetSlotReelByCol(col);

                foreach (Transform child in numberObj.transform) {
                    foreach (Transform child1 in child.gameObject.transform) {
                        foreach (Transform child2 in child1.gameObject.transform) {
                            if (isActive) {
                                if (child2.gameObject.name.CompareTo("idle") == 0) {
                                    child2.gameObject.SetActive(false);
                                } else {
                                    child2.gameObject.SetActive(true);
                                }
                            } else {
                                if (child2.gameObject.name.CompareTo("idle") == 0) {
                                    child2.gameObject.SetActive(true);
                                } else {
                                    child2.gameObject.SetActive(false);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Searches only direct children, by exact name, and returns the first match, or null when
    /// there is none.
    /// </summary>
    Transform GetChildGameObjectByName(GameObject objRoot, string nameObj) {
        foreach (Transform child in objRoot.transform) {
            if (child.gameObject.name.CompareTo(nameObj) == 0) {
                return child;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the name of the first direct child that is itself active, or null when no child is
    /// active.
    /// </summary>
    string GetActiveChildGameObjectName(GameObject objRoot) {
        foreach (Transform child in objRoot.transform) {
            if (child.gameObject.activeSelf) {
                return child.gameObject.name;
            }
        }

        return null;
    }
}
