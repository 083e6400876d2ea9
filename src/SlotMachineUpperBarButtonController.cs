/*
 * Keeps the slot screen's top bar in step with SlotUserManager's user data (coin, level and an
 * experience bar) and gates the bar's buttons. Listeners registered in OnEnable drive each
 * refresh. The bar works by request and reply: SetLevelBar queues a request, and OnReturnMinMaxExp
 * receives the level's exp bounds, computes the fill and tweens it with iTween, which calls
 * SetLevelBarValue on each update. isLevelUp, set by the level-up event, makes that reply refill
 * the bar from empty. isEnable, switched by the activate and deactivate events, makes a button
 * press show a stop popup instead of acting.
 */
using UnityEngine;
using UnityEngine.UI;
using NLog;

public class SlotMachineUpperBarButtonController : MonoBehaviour {
    private static readonly NLog.Logger _logger = LoggerFactory.GetLogger("SlotMachineUpperBarButtonController");

    [SerializeField]
    private Text _moneyText;
    [SerializeField]
    private Text _levelText;
    [SerializeField]
    private Text _expText;
    [SerializeField]
    private Image _levelBarObj;
    [SerializeField]
    private Button[] btnList;
    [SerializeField]
    private GameObject infoStop;
    [SerializeField]
    private Text infoText;

    /// <summary>
    /// Set by the level-up event and cleared by the next OnReturnMinMaxExp reply, which then
    /// replays the bar from empty; SetLevelText clears it for ordinary level changes.
    /// </summary>
    private bool isLevelUp = false;
    private float moveInExpBarPosY;

    /// <summary>
    /// Read by the buy, lobby, main-menu and setting handlers: when false, a press shows the stop
    /// popup instead of acting. Start and OnActiveUpperBar set it true, and the deactivate paths
    /// set it false.
    /// </summary>
    private bool isEnable;


	// Use this for initialization
	void Start () {
        // Unity runs OnEnable before Start, so the listeners already exist here. The raw exp
        // number written below is replaced by the current/needed text once the bar reply arrives.
        this._moneyText.text = SlotUserManager.Instance._userData.coin.ToString("N");
        this._levelText.text = SlotUserManager.Instance._userData.slotLevel.ToString();         
        this._expText.text = SlotUserManager.Instance._userData.slotExp.ToString();

        this.isLevelUp = false;        

        SetLevelBar();

        
        this.isEnable = true;

        Debug.Log("SlotMachineUpperBarButtonController :: Start");
	}

    void OnEnable(){                
        // Each listener added here has a matching RemoveListener in OnDisable, so a disabled or
        // destroyed controller stops receiving events; add any new one to both methods.
        EventManager.AddListener<SlotEvent.OnActiveUpperBarEvent>(OnActiveUpperBar);
        EventManager.AddListener<SlotEvent.OnDeactiveUpperBarEvent>(OnDeactiveUpperBar);
        EventManager.AddListener<SlotLevelEvent.OnSlotLevelUpSetText>(SetLevelTextOnLevelUp);
        EventManager.AddListener<SlotInfoEvent.OnSetLevel>(SetLevelText);
        EventManager.AddListener<SlotInfoEvent.OnSetMoney>(SetMoneyText);
        EventManager.AddListener<SlotUpperBarEvent.OnReturnMinMaxExp>(OnReturnMinMaxExp);
    }

    void OnDisable(){
        EventManager.RemoveListener<SlotEvent.OnActiveUpperBarEvent>(OnActiveUpperBar);
        EventManager.RemoveListener<SlotEvent.OnDeactiveUpperBarEvent>(OnDeactiveUpperBar);
        EventManager.RemoveListener<SlotLevelEvent.OnSlotLevelUpSetText>(SetLevelTextOnLevelUp);
        EventManager.RemoveListener<SlotInfoEvent.OnSetLevel>(SetLevelText);
        EventManager.RemoveListener<SlotInfoEvent.OnSetMoney>(SetMoneyText);
        EventManager.RemoveListener<SlotUpperBarEvent.OnReturnMinMaxExp>(OnReturnMinMaxExp);
    }

    public void SetMoneyText(SlotInfoEvent.OnSetMoney tEvent){
        // The "N" format adds group separators and the culture's decimal digits, e.g. coin 1234567
        // shows as 1,234,567.00 under en-US.
        SlotMachineUpperBarButtonController._logger.Trace("SetMoneyText :: " + SlotUserManager.Instance._userData.coin , NLog.MsgColor.green);
        this._moneyText.text = SlotUserManager.Instance._userData.coin.ToString("N");
    }

    public void SetLevelText(SlotInfoEvent.OnSetLevel tEvent){
        this._levelText.text = SlotUserManager.Instance._userData.slotLevel.ToString();     
        this.SetLevelBar();
        this.isLevelUp = false;
    }

    /// <summary>
    /// Same refresh as SetLevelText, but it leaves isLevelUp true, so the pending bar reply
    /// animates from empty rather than from the old fill.
    /// </summary>
    public void SetLevelTextOnLevelUp(SlotLevelEvent.OnSlotLevelUpSetText tEvent)
    {
        Debug.Log("SetLevelTextOnLevelUp");
        this._levelText.text = SlotUserManager.Instance._userData.slotLevel.ToString();     
        this.SetLevelBar();
        isLevelUp = true;
    }

    private void OnReturnMinMaxExp(SlotUpperBarEvent.OnReturnMinMaxExp tEvent){

        // Fill is progress within the current level's range. Example: minExp 100, maxExp 300,
        // slotExp 250 gives 150 of 200, fill 0.75 and text 150.00/200.00 under en-US. Equal bounds
        // give a double division by zero, so the fill becomes Infinity or NaN rather than
        // throwing.
        double maxExpCount = tEvent.maxExp - tEvent.minExp;
        double currExpCount = SlotUserManager.Instance._userData.slotExp - tEvent.minExp;

        double fillAmount = (currExpCount / maxExpCount);

        // Zero exp snaps the bar empty first, so the branches below compare and animate against 0.
        if(SlotUserManager.Instance._userData.slotExp == 0){
            _levelBarObj.fillAmount = 0.0f;
        }
        
        // Branches are tried in order, so max level wins over a pending level-up. A plain update
        // only animates upward: a lower or equal target leaves the bar where it is and refreshes
        // only the text.
        if(SlotUserManager.Instance._userData.slotLevel >= Const.kMAX_LEVEL){
            _levelBarObj.fillAmount = 1.0f;            
            this._expText.text = "LEVEL MAX";     
            _logger.Trace("4");       
        }else if(isLevelUp){
            isLevelUp = false;
            // Resetting to 0 before the hash is built makes the tween start from empty.
            _levelBarObj.fillAmount = 0.0f;
            // iTween calls onupdate and oncomplete by method name on this GameObject, so
            // SetLevelBarValue and finisLevelBar must keep these exact names.
            iTween.ValueTo(base.gameObject, iTween.Hash ("from", _levelBarObj.fillAmount, "to", fillAmount, "time", 0.5f, "easetype", "easeInOutQuad",
                                                                "oncomplete", "finisLevelBar", "onupdate", "SetLevelBarValue"));
            this._expText.text = "" + currExpCount.ToString("N") +"/" + maxExpCount.ToString("N");    
            _logger.Trace("3");                                                    
        }else if(fillAmount > _levelBarObj.fillAmount){
            _logger.Trace("SetLevelBar :: Start : " + _levelBarObj.fillAmount + " End : " + fillAmount);
            iTween.ValueTo(base.gameObject, iTween.Hash ("from", _levelBarObj.fillAmount, "to", fillAmount, "time", 0.5f, "easetype", "easeInOutQuad",
                                                                "oncomplete", "finisLevelBar", "onupdate", "SetLevelBarValue"));
            this._expText.text = "" + currExpCount.ToString("N") +"/" + maxExpCount.ToString("N");    
            _logger.Trace("1");                                                    
        }else{                                    
            this._expText.text = "" + currExpCount.ToString("N") +"/" + maxExpCount.ToString("N");                               
            _logger.Trace("2");
        }
    }

    /// <summary>
    /// The bar is not set here; the answer comes back later as the OnReturnMinMaxExp event, to the
    /// method of that name.
    /// </summary>
    public void SetLevelBar(){
        EventManager.QueueEvent(new SlotUpperBarEvent.OnGetMinMaxBet());
    }

    /// <summary>
    /// Waits 1 s, drains the bar from full to empty in 0.4 s, then finisLevelBarToZero requests
    /// fresh exp bounds so the bar refills to the new level's progress.
    /// </summary>
    public void SetLevelBarToZero(){

        iTween.ValueTo(base.gameObject, iTween.Hash ("from", 1.0f, "to", 0.0f, "time", 0.4f, "delay", 1.0f, "easetype", "easeInOutQuad",
                    "oncomplete", "finisLevelBarToZero", "onupdate", "SetLevelBarValue"));
        
    }

    void SetLevelBarValue(float value){
        this._levelBarObj.fillAmount = value;
    }

    private void finisLevelBar(){

    }

    private void finisLevelBarToZero(){
        this.SetLevelBar();
    }

    private void OnLevelBarButtonActive(){
        
    }

    public void OnBuyButtonActive(){
        Helper.SFX.ClickSound();        

        // While the bar is disabled, a press only shows the stop popup; the click sound still
        // plays first.
        if (!isEnable){
            SetUpperBarPopUpInfo();
            return;
        }

        EventManager.QueueEvent(new SlotBarEvent.OnOpenShop());
    }

    private void OnLobbyButtonActive(){
        Helper.SFX.ClickSound();

        if (!isEnable){
            SetUpperBarPopUpInfo();
            return;
        }

        Singleton<SlotMachine>.Instance.IsBackFromMinigame = false;
        Singleton<SlotMachine>.Instance.IsBackFromMinigameForEngine = false;
        Loading.Load("MainMenu");
    }

    public void OnClickBackToMainMenu()
    {
        Helper.SFX.ClickSound();

        if (!isEnable)
        {
            SetUpperBarPopUpInfo();
            return;
        }

        Loading.Load("MainMenu");
    }

    public void OnSettingButtonActive()
    {
        Helper.SFX.ClickSound();

        if (!isEnable)
        {
            SetUpperBarPopUpInfo();
            return;
        }
        // Passing false skips the button loop in OnDeactiveUpperBarManual, so the buttons keep
        // their interactable state and only isEnable drops; later presses then show the popup
        // while the settings layer is open.
        EventManager.QueueEvent(new SlotEvent.OnDisableInteracableLowerBar());
        OnDeactiveUpperBarManual(false);
        EventManager.QueueEvent(new SlotUpperBarEvent.OnOpenLayerSetting());
    }
    
    void SetUpperBarPopUpInfo(){
        // The stop-info bar is raised only while auto-spins remain; infoStop is shown either way.
        if (Singleton<SlotMachine>.Instance.slotAutoSpinCount > 0)
        {
            EventManager.QueueEvent(new SlotBarEvent.OnActivateStopInfoBar());
        }

        infoStop.SetActive(true);        
    }

    private void MoveInExpBar(){
        
    }

    private void MoveOutExpBar(){
        
    }

	// Update is called once per frame
	void Update () {
	
	}

    public void OnActiveUpperBar(SlotEvent.OnActiveUpperBarEvent tEvent){
        for (int i = 0; i < btnList.Length; i++){
            btnList[i].interactable = true;
        }

        this.isEnable = true;
    }

    public void OnDeactiveUpperBar(SlotEvent.OnDeactiveUpperBarEvent tEvent){        
        // _isFunc decides only whether the buttons are greyed out. isEnable is cleared in both
        // cases, so even visibly active buttons route to the popup.
        if (tEvent._isFunc)
        {
            for (int i = 0; i < btnList.Length; i++)
            {
                btnList[i].interactable = false;
            }
        }

        this.isEnable = false;
  
    }

    private void OnDeactiveUpperBarManual(bool isInteracable){

        if (isInteracable)
        {
            for (int i = 0; i < btnList.Length; i++)
            {
                btnList[i].interactable = isInteracable;
            }
        }
 
        this.isEnable = isInteracable;
    }


    public void OnClickNewsButton(){

    }
}
