/*
 * Updates an upper-bar popup. Two bar events set the "auto spin first" message and show the stop
 * text. A dialog event with the close message restores the wait message and hides both the popup
 * and the stop text.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UpperBarPopUpInfo : MonoBehaviour
{
    [SerializeField]
    GameObject popUp;
    [SerializeField]
    Text msgPopUp;
    [SerializeField]
    GameObject stopText;

    void Start()
    {

    }
    void OnEnable()
    {
        EventManager.AddListener<Ev.Animation.DialogEvent>(OnSimpleEvent);
        EventManager.AddListener<SlotBarEvent.OnTriggerAutoSpinButton>(OnAutoSpinFull);
        EventManager.AddListener<SlotBarEvent.OnActivateStopInfoBar>(ShowStopSpinInfo);
    }
    void OnDisable()
    {
        EventManager.RemoveListener<Ev.Animation.DialogEvent>(OnSimpleEvent);
        EventManager.RemoveListener<SlotBarEvent.OnTriggerAutoSpinButton>(OnAutoSpinFull);
        EventManager.RemoveListener<SlotBarEvent.OnActivateStopInfoBar>(ShowStopSpinInfo);
    }
    #region UPPER BAR EVENT
    private void ShowStopSpinInfo(SlotBarEvent.OnActivateStopInfoBar tEvent)
    {
        // Both handlers write the same text and show stopText, but neither activates popUp itself.
        msgPopUp.text = "PLEASE                  AUTO SPIN FIRST";
        stopText.SetActive(true);
    }
    private void OnAutoSpinFull(SlotBarEvent.OnTriggerAutoSpinButton tEvent)
    {
        msgPopUp.text = "PLEASE                  AUTO SPIN FIRST";
        stopText.SetActive(true);
    }
    /// <summary>
    /// Public, so it can also be called directly; it resets the text to the wait message and hides
    /// both objects.
    /// </summary>
    public void OnFinisUpperBarEvent()
    {
        msgPopUp.text = "PLEASE  WAIT FOR SPIN             ";
        stopText.SetActive(false);
        popUp.SetActive(false);
    }

    void OnSimpleEvent(Ev.Animation.DialogEvent ev)
    {
        Debug.Log("OnSimpleEvent :: " + ev.message);
        // Only an exact, case-sensitive match closes the popup; every other message is just
        // logged.
        if (ev.message == "info_stop_upper_bar_close")
        {
            OnFinisUpperBarEvent();
        }
    }
    #endregion
}
