/*
 * Runs the level-up popup. DisplayDailogWithNoAnimate plays a sound, shows the user's slotLevel
 * and starts a 2-second timer that raises OnExitDialog and destroys the object. A "levelup_close"
 * dialog event starts the same timer. The share path moves the panel away and posts a feed through
 * FBManager. FBManager's share-success event, hooked only while enabled, then exits through
 * OnFeedFinished.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SlotLevelUpDialog : MonoBehaviour {
  public delegate void OnDailogEvent ();

  [SerializeField]
  private GameObject
    DailogObj;

  [SerializeField]
  private Animator
    animationDialog;

  int _maxBet;

  public int _bonus;

  [SerializeField]
  private Text
    levelText;

  public event OnDailogEvent
    OnExitDialog = delegate {};

  // Use this for initialization
  void Start () {
    EventManager.AddListener<Ev.Animation.DialogEvent> (OnSimpleEvent);
  }

  private void OnDestroy () {
    EventManager.RemoveListener<Ev.Animation.DialogEvent> (OnSimpleEvent);
  }

  void OnEnable () {
    // Hooked here and unhooked in OnDisable, so a disabled dialog ignores share results.
    Singleton<FBManager>.Instance.EventOnFBSucessSahrePost += OnFeedFinished;
  }

  void OnDisable () {
    Singleton<FBManager>.Instance.EventOnFBSucessSahrePost -= OnFeedFinished;
  }

  public void SetMaxBetAndBonus (int tMaxbet, int tBonus) {
    _maxBet = tMaxbet;
    _bonus = tBonus;
  }

  private void OnActiveShareButton () {
    UnDisplayDailogWithNoAnimate ();
    string description = "Fun Fun Casino Slotmachine !!! Congratulation, You have reach level " + Singleton<SlotUserManager>.Instance._userData.slotLevel + "!!!!";

    string title = "Fun Fun Casino Slotmachine !!! Congratulation ,You have reach level " + Singleton<SlotUserManager>.Instance._userData.slotLevel + "!!!!";

    Singleton<FBManager>.Instance.Feed (null, title, description, null);
  }

  public void OnFeedFinished () {
    UnDisplayDailogWithNoAnimate ();
    OnExitDialog ();
    Destroy (this.gameObject);
  }

  /// <summary>
  /// OnExitDialog runs before Destroy, and Destroy takes effect only at frame end, so subscribers
  /// still see a live object.
  /// </summary>
  public void OnActiveBackButton () {
    Debug.Log ("OnActiveBackButton");
    OnExitDialog ();
    Destroy (this.gameObject);
  }

  private IEnumerator finishExitMessageBox () {
    yield return new WaitForSeconds (2.0F);
    OnActiveBackButton ();
  }

  public void DisplayDailogWithNoAnimate () {
    GALMEZA.Audio.AudioManager.Instance.PlaySound ("Sound/level_up", "SFX", Singleton<OptionData>.Instance._data.sfxVol, false, null, 0f, false);
    StartCoroutine (finishExitMessageBox ());
    levelText.text = Singleton<SlotUserManager>.Instance._userData.slotLevel.ToString ();
  }

  private void OnSetAnimationTrigger (string name) {
    if (System.String.IsNullOrEmpty (name)) {
      return;
    }
    animationDialog.SetTrigger (name);
  }

  private void OnCompleteActiveBackButton () {

  }

  public void UnDisplayDailogWithNoAnimate () {
    // Hides the panel by moving it to x = 8000, z = -60 instead of deactivating it, so it stays
    // active.
    DailogObj.transform.position = new Vector3 (8000f, 0, -60);
  }

  private void setBonus (int newValue) {}

  private void setMaxbet (int newValue) {}

  /// <summary>
  /// Overwrites the user's coin total with newValue, then queues an OnSetMoney event to announce
  /// the change.
  /// </summary>
  private void setMoney (int newValue) {
    Singleton<SlotUserManager>.Instance._userData.coin = newValue;
    EventManager.QueueEvent (new SlotInfoEvent.OnSetMoney ());
  }

  private void OnSimpleEvent (Ev.Animation.DialogEvent ev) {

    if (ev.message == "levelup_close") {
      StartCoroutine (finishExitMessageBox ());
    }
  }
}
