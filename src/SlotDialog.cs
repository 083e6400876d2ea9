/*
 * Acts as a scene-persistent factory for slot-machine dialogs. The first instance to run Start
 * keeps itself across scene loads and becomes the shared _dialogFactory, and later copies destroy
 * themselves. Each static Show method instantiates a prefab, places it under the scene's
 * Canvas_Dialog through SetSlotDialog, hooks the caller's callback to the dialog's exit or
 * completion event and starts the display. It then returns the component so the caller keeps a
 * handle. The bonus dialog differs by taking its prefab from a SceneContainer in the current
 * scene.
 */
using UnityEngine;

public class SlotDialog : MonoBehaviour {


	/// <summary>
	/// These prefab references are set in the Inspector; each must carry the dialog component that
	/// its Show method fetches with GetComponent.
	/// </summary>
	[SerializeField] private GameObject prefabBigWinDialog;
	[SerializeField] private GameObject prefabFreeSpinDialog;
    [SerializeField] private GameObject prefabFiveKindDialog;
    [SerializeField] private GameObject prefabLevelUpDialog;
    [SerializeField] private GameObject prefabFreeSpinBeginDialog;
    [SerializeField] private GameObject prefabBonusBeginDialog;
    [SerializeField] private GameObject prefabOutofCoinDailog;
    [SerializeField] private GameObject prefabUnlockNewGameDialog;

    private GameObject canvasDialog;

    /// <summary>
    /// This is static so the Show methods can reach the prefabs without an instance. It is assigned
    /// only in Start, so every Show call depends on that Start having already run.
    /// </summary>
    static SlotDialog _dialogFactory;
    /// <summary>
    /// Being static, the flag stays true across scene loads and lets Start tell the first instance
    /// from later copies.
    /// </summary>
    static bool isInitialized = false;

    public static bool getIsInitialized() {
        return isInitialized;
    }
    	// Use this for initialization
	void Start () {
        // A copy placed in a later scene finds the flag already set and removes itself, leaving
        // the original factory in charge.
        if (isInitialized)
        {
            Destroy(gameObject);
            return;
        }
        isInitialized = true;

        // this is the first time we are initialized
        DontDestroyOnLoad(this.gameObject);

        // make us globally accessible
        _dialogFactory = this;
    }
	

	public static SlotBigWinDialog ShowBigWinDialog(double amountofWin, int canWatchAds, SlotBigWinDialog.OnClickDailogEvent FuncCallBack){

        GameObject obj = Instantiate(_dialogFactory.prefabBigWinDialog);
		SlotBigWinDialog _createDialog =  obj.GetComponent<SlotBigWinDialog>();
        SetSlotDialog(obj);
        _createDialog.DisplayDailogWithNoAnimate(amountofWin, canWatchAds);
 
        // The callback is subscribed after display starts; it is raised only when the dialog later
        // closes, so this order does not miss it.
        _createDialog.OnCompleteBigWin += FuncCallBack;
        return _createDialog;
    }

	public static SlotFreeSpinDialog ShowFreeSpinDialog(SlotFreeSpinDialog.OnClickDailogEvent FuncCallBack){
		GameObject obj = Instantiate(_dialogFactory.prefabFreeSpinDialog);
		SlotFreeSpinDialog _createDialog =  obj.GetComponent<SlotFreeSpinDialog>();
        SetSlotDialog(obj);
        _createDialog.OnBackBtnClick  += FuncCallBack;
        _createDialog.DisplayDailogWithNoAnimate();
        return _createDialog;
    }

		
    public static SlotFiveKindDialog ShowFiveKindDialog(SlotFiveKindDialog.OnDailogEvent funcCallBack, string sceneNames, int numberActive)
    {
        GameObject obj = Instantiate(_dialogFactory.prefabFiveKindDialog);
        SlotFiveKindDialog _createDialog = obj.GetComponent<SlotFiveKindDialog>();
        SetSlotDialog(obj);
        _createDialog.OnExitDialog += funcCallBack;
        _createDialog.DisplayDailogWithNoAnimate(numberActive, sceneNames);
        return _createDialog;
    }

    public static SlotBonusGameDialog ShowBonusDialog(string sceneNames, SlotBonusGameDialog.OnDailogEvent funcCallBack)
    {
        // FindObjectOfType returns the first SceneContainer found in the loaded scenes. The prefab
        // comes from that container, while parenting still goes through the shared factory in
        // SetSlotDialog.
        SceneContainer _sceneContainer = FindObjectOfType<SceneContainer>();
        GameObject obj = Instantiate(_sceneContainer.prefebCongrat);
        SlotBonusGameDialog _createDialog = obj.GetComponent<SlotBonusGameDialog>();
        SetSlotDialog(obj);
        _createDialog.OnExitDialog += funcCallBack;
        _createDialog.DisplayDailogWithNoAnimate();
        return _createDialog;
    }

    public static BonusGameBeginDialog ShowBonusGameBeginDialog(BonusGameBeginDialog.OnDailogEvent funcCallBack)                             
	{
		GameObject obj = Instantiate(_dialogFactory.prefabBonusBeginDialog);
		BonusGameBeginDialog _createDialog =  obj.GetComponent<BonusGameBeginDialog>();
        SetSlotDialog(obj);
        _createDialog.OnExitDialog += funcCallBack;
		_createDialog.ShowDialog();
		return _createDialog;
	}		

	public static FreeSpinBeginDialog ShowFreeSpinBeginDialog(FreeSpinBeginDialog.OnDailogEvent funcCallBack, int freespinCount)
	{
		GameObject obj = Instantiate(_dialogFactory.prefabFreeSpinBeginDialog);
		FreeSpinBeginDialog _createDialog =  obj.GetComponent<FreeSpinBeginDialog>();
        SetSlotDialog(obj);
        _createDialog.OnExitDialog += funcCallBack;
		_createDialog.ShowDialog (freespinCount);
		return _createDialog;
    }

	public static UnlockNewGameDialog ShowUnlockNewGameDialog(UnlockNewGameDialog.OnDailogEvent funcCallBack, string sceneName) {
		GameObject obj = Instantiate(_dialogFactory.prefabUnlockNewGameDialog);
		UnlockNewGameDialog _createDialog =  obj.GetComponent<UnlockNewGameDialog>();
        SetSlotDialog(obj);
        _createDialog.OnExitDialog += funcCallBack;
		_createDialog.DisplayDailogWithNoAnimate (sceneName);
		return _createDialog;
	}
    public static OutOfCoinDialog ShowDialogOutOfCoin(OutOfCoinDialog.OnDailogEvent funcCallback) {

        GameObject obj = Instantiate(_dialogFactory.prefabOutofCoinDailog);
        OutOfCoinDialog _createDialog = obj.GetComponent<OutOfCoinDialog>();
        SetSlotDialog(obj);
        _createDialog.OnExitDialog += funcCallback;

        _createDialog.DisplayDailogWithNoAnimate();
        return _createDialog;
    }

    public static SlotLevelUpDialog ShowLevelUPDialog(SlotLevelUpDialog.OnDailogEvent funcCallBack, int maxBet, int bonus)
    {
        GameObject obj = Instantiate(_dialogFactory.prefabLevelUpDialog);
        SlotLevelUpDialog _createDialog = obj.GetComponent<SlotLevelUpDialog>();
        SetSlotDialog(obj);

        // Max bet and bonus are set before the dialog is displayed.
        _createDialog.SetMaxBetAndBonus(maxBet, bonus);

        _createDialog.OnExitDialog += funcCallBack;
        _createDialog.DisplayDailogWithNoAnimate();
        return _createDialog;

    }
    /// <summary>
    /// Canvas_Dialog is looked up by name on every call, so each scene needs an active object with
    /// that name. SetParent keeps world position by default, so local position and scale are reset
    /// afterwards to centre the dialog at unit scale.
    /// </summary>
    public static void SetSlotDialog(GameObject tObj) {
        tObj.SetActive(true);
        _dialogFactory.canvasDialog = GameObject.Find("Canvas_Dialog");
        tObj.transform.SetParent(_dialogFactory.canvasDialog.transform);
        tObj.transform.localPosition = Vector3.zero;
        tObj.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Maps a gameplay scene name to an index from 0 to 7 by exact comparison. For example,
    /// "GamePlay_Wizard" gives 3. Any name not listed, including one with different capitalisation,
    /// gives 1, the same as "GamePlay_Burnout".
    /// </summary>
    public static int GetPrefabFiveKindBySceneName(string sceneName)
    {

        if (sceneName.CompareTo("GamePlay_Galaxy") == 0)
        {
            return 0;
        }
        else if (sceneName.CompareTo("GamePlay_Burnout") == 0)
        {
            return 1;
        }

        else if (sceneName.CompareTo("GamePlay_Africa") == 0)
        {
            return 2;
        }
        else if (sceneName.CompareTo("GamePlay_Wizard") == 0)
        {
            return 3;
        }
        else if (sceneName.CompareTo("GamePlay_Blit") == 0)
        {
            return 4;
        }
        else if (sceneName.CompareTo("GamePlay_Western") == 0)
        {
            return 5;
        }
        else if (sceneName.CompareTo("GamePlay_Ninja") == 0)
        {
            return 6;
        }
        else if (sceneName.CompareTo("GamePlay_Zombie") == 0)
        {
            return 7;
        }
        else
        {
            return 1;
        }
    }
}
