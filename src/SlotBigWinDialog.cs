/*
 * Counts a big-win amount up on screen and then ends in one of two ways. On the "bigwin_close"
 * dialog event it either finishes at once, showing the exact amount, firing OnCompleteBigWin and
 * destroying itself, or, when ads can be watched, it only hides. A hidden dialog can then be shown
 * again by a ReplayDialog event or completed by a CloseBigWin event.
 */
using UnityEngine;
using UnityEngine.UI;
using Ev.BigWin;

public class SlotBigWinDialog : MonoBehaviour {
    

    public delegate void OnClickDailogEvent();
	public event OnClickDailogEvent  OnCompleteBigWin = delegate { };
    [SerializeField] private GameObject DailogObj;
    [SerializeField] private Text winText;
    private double tempWin;
    private double _amountOfWins;
    private int _watchAds;

	// Use this for initialization
	void Start () {
        tempWin = 0;
        EventManager.AddListener<Ev.Animation.DialogEvent>(OnSimpleEvent);
        EventManager.AddListener<ReplayDialog>(OnReplayEvent);
        EventManager.AddListener<CloseBigWin>(OnClose_Dialog);
	}

    void OnDestroy() {
        EventManager.RemoveListener<Ev.Animation.DialogEvent>(OnSimpleEvent);
        EventManager.RemoveListener<ReplayDialog>(OnReplayEvent);
        EventManager.RemoveListener<CloseBigWin>(OnClose_Dialog);
    }
	
	// Update is called once per frame
	void Update () {

    }

	public void SetDisplayText()
    {
        winText.text = tempWin.ToString("N");
    }

	void finishExitMessageBox() {
        tempWin = _amountOfWins;
        SetDisplayText();
        UnDisplayDailogWithNoAnimate();
		OnCompleteBigWin();
		Destroy (gameObject);

    }

    /// <summary>
    /// The iTween value tween calls setAlpha by name on each update, counting from 0 to the win
    /// truncated to int over 0.7 seconds after a 1 second delay. A win of 1234.56 counts up to
    /// 1234, and only finishExitMessageBox shows 1234.56.
    /// </summary>
    public void DisplayDailogWithNoAnimate(double amountofWin, int canWatchAds)
    {
        _watchAds = canWatchAds;
        DailogObj.SetActive(true);
        _amountOfWins = amountofWin;
        tempWin = 0;
        GALMEZA.Audio.AudioManager.Instance.PlaySound("Sound/big_win_1" , "SFX" , Singleton<OptionData>.Instance._data.sfxVol);

        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", (int)amountofWin, "time", .7f, "delay", 1f, "easetype", "easeInOutQuad", "onupdate", "setAlpha"));
    }

    public void UnDisplayDailogWithNoAnimate()
    {
        DailogObj.SetActive(false);
    }

    /// <summary>
    /// Despite its name, this receives each tweened count and redraws the win text.
    /// </summary>
    void setAlpha(int newValue)
    {
        tempWin = newValue;
        SetDisplayText();
    }

    void OnSimpleEvent(Ev.Animation.DialogEvent ev)
    {
        if (ev.message == "bigwin_close")
        {

            // A canWatchAds value of 0 or less ends the dialog. A value of 1 or more only hides it
            // and keeps the object alive for a replay or close event.
            if (_watchAds < 1)
            {
                Debug.LogError("bigwin_close");
                finishExitMessageBox();
            }
            else
            {
                UnDisplayDailogWithNoAnimate();
            }
        }
    }

    void OnReplayEvent(ReplayDialog ev) {
        DisplayDailogWithNoAnimate(ev._amountOfWin, ev._canWatchAds);
    }

    /// <summary>
    /// Fires the completion callback and destroys the dialog without touching the win text.
    /// </summary>
    void OnClose_Dialog(CloseBigWin ev) {
        OnCompleteBigWin();
        Destroy(gameObject);
    }
}
