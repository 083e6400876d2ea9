/*
 * Drives the auto-spin button's Animator. It plays "idle" on start, fires whatever trigger each
 * OnAnimateAutoSpinButton event names while enabled, and queues OnTriggerAutoSpinButton when the
 * bar fills.
 */
using UnityEngine;

public class AutoSpinBtnCtrl : MonoBehaviour {
  [SerializeField]
  private Animator
    _animationBtn;

  public AutoSpinBtnCtrl () {}

  // Use this for initialization
  void Start () {
    _animationBtn.SetTrigger ("idle");
  }

  // Update is called once per frame
  void Update () {}

  /// <summary>
  /// Subscribing here and unsubscribing in OnDisable keeps a disabled button from reacting to
  /// animation events.
  /// </summary>
  void OnEnable () {
    EventManager.AddListener<SlotBarEvent.OnAnimateAutoSpinButton> (this.OnPlayBarAuto);
  }

  void OnDisable () {
    EventManager.RemoveListener<SlotBarEvent.OnAnimateAutoSpinButton> (this.OnPlayBarAuto);
  }

  public void OnAutoSpinBarFull () {
    EventManager.QueueEvent (new SlotBarEvent.OnTriggerAutoSpinButton ());
  }

  public void OnSetTriggerAnimation (string tname) {
    _animationBtn.Stop ();
    _animationBtn.SetTrigger (tname);
  }

  public void OnPlayBarAuto (SlotBarEvent.OnAnimateAutoSpinButton tEvent) {
    _animationBtn.SetTrigger (tEvent._animationName);
  }
}
