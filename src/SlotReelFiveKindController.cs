/*
 * Shows a five-of-a-kind dialog for each line that has one, one after another. ShowSlotFiveKind
 * resets the cursor, and CheckFiveKind opens the first match from startLineIdx and records where
 * to resume. Each dialog's completion resumes the scan, until the cursor equals maxline and
 * OnCompleteShowDialog is queued.
 */
using UnityEngine;

public class
SlotReelFiveKindController : MonoBehaviour
{

    private SlotCheckAnswer _slotCheckAns;
    private int _maxLine;
    private int _countFiveKind;

    private int startLineIdx;


    void Start()
    {

        _slotCheckAns = GameObject.Find("script--CheckAnswer").GetComponent<SlotCheckAnswer>();


        EventManager.AddListener<SlotFiveKindEvent.OnShowDialog>(ShowSlotFiveKind);

    }
    void OnEnable()
    {
        EventManager.AddListener<SlotFiveKindEvent.OnShowDialog>(ShowSlotFiveKind);
    }
    void OnDisable()
    {
        EventManager.RemoveListener<SlotFiveKindEvent.OnShowDialog>(ShowSlotFiveKind);
    }
    void Update()
    {

    }
    public void ShowSlotFiveKind(SlotFiveKindEvent.OnShowDialog events) 
    {
        _maxLine = events.maxline;
        startLineIdx = 0;
        CheckFiveKind();
    }

    void CheckFiveKind()
    {
        for (int line = startLineIdx; line < _maxLine; line++)
        {
            Answers answer = _slotCheckAns.GetAnswerList(line);
            if (answer.isFiveKind)
            {
                Debug.LogError(" FiveKind ");
                // Symbol numbers start at 1 and dialog variants at 0, so symbol 3 opens variant 2.
                int activeNo = answer.symbol - 1;
                SetShowFiveKindDialog(activeNo);
                startLineIdx = line + 1;
                return;
            }
        }
        // With no match, the cursor moves one line per pass; for example, resuming at 18 with
        // maxline 20 steps to 19, rescans, then reaches 20 and completes.
        startLineIdx++;
        OnCompleteFiveKingDialog();

    }

    void SetShowFiveKindDialog(int activeNo) 
    {
        SlotDialog.ShowFiveKindDialog(OnCompleteFiveKingDialog, Singleton<SlotMachine>.Instance.currSceneName, activeNo);
    }

    void OnCompleteFiveKingDialog()
    {
        if (startLineIdx == _maxLine)
        {
            EventManager.QueueEvent(new SlotFiveKindEvent.OnCompleteShowDialog());
        }
        else
        {
            CheckFiveKind();
        }
    }
}
