/*
 * Shows the free-spin summary dialog. DisplayDailogWithNoAnimate plays a sound, shows the panel
 * and sets the free-spin count. It then has iTween count the win from 0 up to SlotMachine's
 * slotTotalWinForFreeSpin, calling setAlpha on each update and OnCompleteShowMoney at the end.
 * tempWin and tempFreeSpin hold the values the two text fields display. A "congrat_freespin_close"
 * dialog event hides the panel, destroys the object and raises OnBackBtnClick.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SlotFreeSpinDialog : MonoBehaviour {
  public delegate void OnClickDailogEvent ();

  [SerializeField]
  private GameObject
    DailogObj;

  [SerializeField]
  private Text
    _amountOfFreeSpin;

  [SerializeField]
  private Text
    _amountOfWin;

  [SerializeField]
  private Animator
    animationDialog;

  private int tempFreeSpin;

  private double tempWin;

  /// <summary>
  /// Starting with an empty delegate lets OnBackBtnClick be invoked without a null check when
  /// nothing has subscribed.
  /// </summary>
  public event OnClickDailogEvent
    OnBackBtnClick = delegate {};

  // Use this for initialization
  void Start () {
    // The listener is added in Start and removed in OnDestroy, so close events still arrive while
    // the object is inactive.
    EventManager.AddListener<Ev.Animation.DialogEvent> (OnSimpleEvent);
  }

  private void OnDestroy () {
    EventManager.RemoveListener<Ev.Animation.DialogEvent> (OnSimpleEvent);
  }

  void OnDisable () {}

  // Update is called once per frame
  void Update () {}

  /// <summary>
  /// Destroy removes the object only at the end of the frame, so OnBackBtnClick still runs after
  /// it.
  /// </summary>
  private void OnActiveBackButton () {
    UnDisplayDailogWithNoAnimate ();
    Destroy (this.gameObject);
    OnBackBtnClick ();
  }

  public void SetWinText () {
    _amountOfWin.text = tempWin.ToString ("N");
  }

  public void SetFreeSpinText () {
    _amountOfFreeSpin.text = tempFreeSpin.ToString ();
  }

  private IEnumerator finishExitMessageBox () {
    yield return new WaitForSeconds (0.2F);
    OnActiveBackButton ();
  }

  public void DisplayDailogWithNoAnimate () {
    GALMEZA.Audio.AudioManager.Instance.PlaySound ("Sound/bonus_conclude", "SFX", Singleton<OptionData>.Instance._data.sfxVol, false, null, 0f, false);
    DailogObj.SetActive(true);
    tempWin = 0;
    tempFreeSpin = Singleton<SlotMachine>.Instance.slotTotalFreeSpin;
    SetFreeSpinText ();
    Debug.LogError("slotTotalWin :: " + Singleton<SlotMachine>.Instance.slotTotalWinForFreeSpin);
   iTween.ValueTo (gameObject, iTween.Hash (
                "from", 0F,
                "to", Singleton<SlotMachine>.Instance.slotTotalWinForFreeSpin,
                "time", 0.7F, "easetype", "easeInOutQuad", "oncomplete", "OnCompleteShowMoney", "onupdate",
                "setAlpha"));
  }

  public void UnDisplayDailogWithNoAnimate () {
   DailogObj.SetActive(false);
  }

  private void setAlpha (float newValue) {
    // Cuts the tweened value to two decimals: 12.3456 becomes (int)1234.56 = 1234, which is 12.34.
    tempWin = (int) (newValue * 100 ) / 100F;
    SetWinText ();
  }

  private void OnCompleteShowMoney () {
    tempWin = Singleton<SlotMachine>.Instance.slotTotalWinForFreeSpin;
    SetWinText ();
  }

  private IEnumerator UpdateAmountOfWin () {
    yield return new WaitForSeconds (0.2F);
    tempWin = tempWin + 0.1;
    if (tempWin >= Singleton<SlotMachine>.Instance.slotTotalWin) {
      tempWin = Singleton<SlotMachine>.Instance.slotTotalWin;
    } else {
      StartCoroutine (UpdateAmountOfWin ());
    }
    SetWinText ();
  }

  private void OnSimpleEvent (Ev.Animation.DialogEvent ev) {
    Debug.Log ("OnSimpleEvent :: " + ev.message);
    if (ev.message == "congrat_freespin_close") {
      OnActiveBackButton ();
    }
  }

  private void OnSetAnimationTrigger (string name) {
    if (System.String.IsNullOrEmpty (name)) {
      return;
    }
    animationDialog.SetTrigger (name);
  }
}
