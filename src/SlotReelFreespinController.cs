/*
 * Tracks the free-spin counter and its on-screen sign. Start and OnFreeSpinInitEvent restore a
 * saved free-spin run from SlotUserManager into SlotMachine. OnFreeSpinBeginEvent shows the award
 * dialog and then the sign. Each OnCalculateFreeSpinEvent, queued by the coin controller for a
 * free spin, takes one spin off, saves the count and queues OnFreeSpinEndEvent at zero. Closing
 * the end dialog clears every run total, both in SlotMachine and in the saved copies.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SlotReelFreespinController : MonoBehaviour
{

    [SerializeField]
    private GameObject freespinObj;
    [SerializeField]
    private  Text freespinTextMesh;

    private string sceneName;

    private bool isFirstSpin;

    private static readonly NLog.Logger _logger = NLog.LoggerFactory.GetLogger("SlotReelFreespinController");

    void Awake()
    {
        // Applies to the whole app, not just this object.
        Input.multiTouchEnabled = false;
    }

    void Start()
    {
        sceneName = Singleton<SlotMachine>.Instance.currSceneName;

        // Start restores any saved run; the handler does not read its argument, so null is
        // accepted.
        InitFreespin(null);
    }

    void OnEnable()
    {
        EventManager.AddListener<SlotFreeSpinEvent.OnFreeSpinBeginEvent>(OnFreeSpinBegun);
        EventManager.AddListener<SlotFreeSpinEvent.OnCalculateFreeSpinEvent>(CalculateFreespin);
        EventManager.AddListener<SlotFreeSpinEvent.OnFreeSpinEndDialogEvent>(OnFreeSpinEndDialogActive);
        EventManager.AddListener<SlotFreeSpinEvent.OnFreeSpinBarMoveOutEvent>(MoveOutFreeSpinSign);
        EventManager.AddListener<SlotFreeSpinEvent.OnFreeSpinInitEvent>(InitFreespin);

    }

    void OnDisable()
    {
        EventManager.RemoveListener<SlotFreeSpinEvent.OnFreeSpinBeginEvent>(OnFreeSpinBegun);
        EventManager.RemoveListener<SlotFreeSpinEvent.OnCalculateFreeSpinEvent>(CalculateFreespin);
        EventManager.RemoveListener<SlotFreeSpinEvent.OnFreeSpinEndDialogEvent>(OnFreeSpinEndDialogActive);
        EventManager.RemoveListener<SlotFreeSpinEvent.OnFreeSpinBarMoveOutEvent>(MoveOutFreeSpinSign);
        EventManager.RemoveListener<SlotFreeSpinEvent.OnFreeSpinInitEvent>(InitFreespin);

    }


  

    void InitFreespin(SlotFreeSpinEvent.OnFreeSpinInitEvent events) 
    {
        
        isFirstSpin = false;

        // Only a saved count above zero restores the run: counter, total and run win, then bars
        // hidden, reels activated and the sign shown.
        if (Singleton<SlotUserManager>.Instance.GetSlotFreespinCount() > 0)
        {
            
            Singleton<SlotMachine>.Instance.freeSpin = Singleton<SlotUserManager>.Instance.GetSlotFreespinCount();
            Singleton<SlotMachine>.Instance.slotTotalFreeSpin = Singleton<SlotUserManager>.Instance.GetSlotFreespinTotal();
            Singleton<SlotMachine>.Instance.slotTotalWinForFreeSpin = Singleton<SlotUserManager>.Instance.GetSlotFreespinTotalWin();

            Singleton<SlotUserManager>.Instance.SetFreeSpinTotalWin(Singleton<SlotMachine>.Instance.slotTotalWinForFreeSpin);
            EventManager.QueueEvent(new SlotEvent.OnDeactiveUpperBarEvent(false));
            EventManager.QueueEvent(new SlotEvent.OnDeactiveLowerBarEvent());
            EventManager.QueueEvent(new SlotEvent.OnSpinReelActiveEvent());
            SetFreeSpinText();
            freespinObj.SetActive(true);
        }
    }


    void ResetValueFreeSpin() 
    {
        // Clears the run totals only once the counter has reached zero or below.
        if (Singleton<SlotMachine>.Instance.freeSpin <= 0)
        {
            Singleton<SlotMachine>.Instance.slotTotalFreeSpin = 0;
            Singleton<SlotUserManager>.Instance.SetFreeSpinTotal(Singleton<SlotMachine>.Instance.slotTotalFreeSpin);
            Singleton<SlotMachine>.Instance.slotTotalWin = 0.0D;
            Singleton<SlotMachine>.Instance.slotAmountOfFreeSpin = 0;
        }
    }

    void MoveInFreeSpinSign()
    {
        // The sign slides to y 595 (in) or y 710 (out) over 0.3 s.
        iTween.MoveTo(freespinObj, iTween.Hash("y", 595f, "time", 0.3f, "easetype", iTween.EaseType.easeOutSine));
    }

    void MoveOutFreeSpinSign(SlotFreeSpinEvent.OnFreeSpinBarMoveOutEvent events)
    {
        iTween.MoveTo(freespinObj, iTween.Hash("y", 710f, "time", 0.3f, "easetype", iTween.EaseType.easeOutSine));
    }



    void OnFreeSpinBegunWithoutDialog() {
        Debug.LogError("OnFreeSpinBegunWithoutDialog");
    }

    System.Collections.IEnumerator OnFinishMoveInFreeSpin() {
        yield return new WaitForSeconds(0.4f);
        _logger.Trace("Active OnSpinReelActiveEvent", NLog.MsgColor.blue);
        EventManager.QueueEvent(new SlotEvent.OnSpinReelActiveEvent());
    }

    void OnFreeSpinBegun(SlotFreeSpinEvent.OnFreeSpinBeginEvent events)
    {
        // slotAmountOfFreeSpin holds the spins just awarded. If it equals the run total, this is
        // the run's first award, such as 10 awarded with a total of 10; a retrigger of 5 onto a
        // total of 15 keeps the run's win.
        int tempFreespin = Singleton<SlotMachine>.Instance.slotAmountOfFreeSpin;

        // The first award of a run starts the run's total won; the wins before it are not free-spin wins.
        if (Singleton<SlotMachine>.Instance.slotTotalFreeSpin == tempFreespin)
        {
            Singleton<SlotMachine>.Instance.slotTotalWinForFreeSpin = 0;
            Singleton<SlotUserManager>.Instance.SetFreeSpinTotalWin(0);
        }
        SlotDialog.ShowFreeSpinBeginDialog(OnFreeSpinBeginFinish, tempFreespin);

    }

    void OnFreeSpinBeginFinish() 
    {
        SetFreeSpinText();
        freespinObj.SetActive(true);
        EventManager.QueueEvent(new SlotFreeSpinEvent.OnFreeSpinBeginFinishEvent());
    }

    void OnFreeSpinEndDialogActive(SlotFreeSpinEvent.OnFreeSpinEndDialogEvent events)
    {
        SlotDialog.ShowFreeSpinDialog(OnFreeSpinBackButtonActive);
    }

    void OnFreeSpinBackButtonActive()
    {
        // Clears both the SlotMachine values and the saved copies. Zeroing slotAmountOfFreeSpin
        // makes the coin controller's free-spin test charge spins again.
        Singleton<SlotMachine>.Instance.freeSpin = 0;
        Singleton<SlotUserManager>.Instance.SetFreeSpinCount(Singleton<SlotMachine>.Instance.freeSpin);
        Singleton<SlotMachine>.Instance.slotTotalFreeSpin = 0;
        Singleton<SlotUserManager>.Instance.SetFreeSpinTotal(Singleton<SlotMachine>.Instance.slotTotalFreeSpin);
        Singleton<SlotMachine>.Instance.slotTotalWin = 0.0D;
        Singleton<SlotMachine>.Instance.slotTotalWinForFreeSpin = 0;
        Singleton<SlotUserManager>.Instance.SetFreeSpinTotalWin(Singleton<SlotMachine>.Instance.slotTotalWinForFreeSpin);


        EventManager.QueueEvent(new SlotFreeSpinEvent.OnFreeSpinEndDialogFinishEvent());
        Singleton<SlotMachine>.Instance.slotAmountOfFreeSpin = 0;




    }

    void SetFreeSpinText()
    {
        int value = Singleton<SlotMachine>.Instance.freeSpin;

        freespinTextMesh.text = value.ToString();

    }

    /// <summary>
    /// Zeroes the spend so the server report charges nothing for this spin. The counter drops by
    /// one unless isFirstSpin is set, and the count is saved. For example, freeSpin 1 becomes 0,
    /// which hides the sign and queues OnFreeSpinEndEvent.
    /// </summary>
    void CalculateFreespin(SlotFreeSpinEvent.OnCalculateFreeSpinEvent events)
    {
        Singleton<SlotMachine>.Instance.slotMoneyTotalSpend = 0;

        if (!isFirstSpin)
        {
            Singleton<SlotMachine>.Instance.freeSpin = Singleton<SlotMachine>.Instance.freeSpin - 1;
        }
        else 
        {
            isFirstSpin = false;
        }
        Debug.LogError("CalculateFreespin :: " + Singleton<SlotMachine>.Instance.freeSpin);

        Singleton<SlotUserManager>.Instance.SetFreeSpinCount(Singleton<SlotMachine>.Instance.freeSpin);

       
        SetFreeSpinText();

        if (Singleton<SlotMachine>.Instance.freeSpin <= 0)
        {
            freespinObj.SetActive(false);
            EventManager.QueueEvent(new SlotFreeSpinEvent.OnFreeSpinEndEvent());
        }

    }

}
