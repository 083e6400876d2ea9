/*
 * Shows a five-of-a-kind panel with a scene-specific number graphic. It closes on the
 * "fivekind_close" dialog event, on OnFeedFinished or on the back action. Each of these close
 * paths hides the panel, fires OnExitDialog and destroys the object. SlotDialog.ShowFiveKindDialog
 * subscribes the caller's callback before calling DisplayDailogWithNoAnimate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using Ev.Animation;

public class SlotFiveKindDialog : MonoBehaviour{

	[SerializeField] private GameObject DailogObj;
    [SerializeField] private Animator animationDialog;
    [SerializeField] private GameObject imgObj;

  public delegate void OnDailogEvent();
  public event OnDailogEvent OnExitDialog = delegate { };
    // Use this for initialization
    void Start () {
        EventManager.AddListener<Ev.Animation.DialogEvent>(OnSimpleEvent);
    }

    void OnDestroy() {
        EventManager.RemoveListener<Ev.Animation.DialogEvent>(OnSimpleEvent);
    }

    IEnumerator SetAcvtiveButtonOnFinishDailog() {
   
        yield return new WaitForSeconds(1f);
    }

    void OnEnable()
    {
    }
    void OnDisable()
    {
    }



    // Update is called once per frame
    void Update () {
	
	}

    void OnActiveShareButton()
    {
        UnDisplayDailogWithNoAnimate();

        string captionScreenshot = "Fun Fun Casino Slotmachine, !!! You Got Five of a Kind !!!!";
        string shareImage = "Fun Fun Casino Slotmachine, !!! You Got Five of a Kind !!!!";
    }

	public void OnFeedFinished(){
        UnDisplayDailogWithNoAnimate();
        OnExitDialog();
		Destroy(gameObject);
	}

    void OnActiveBackButton()
    {
        UnDisplayDailogWithNoAnimate();
        OnExitDialog();
        Destroy(gameObject);
    }

    /// <summary>
    /// Waits 0.2 seconds and then takes the same close path as the back button.
    /// </summary>
    IEnumerator finishExitMessageBox ()
	{
		yield return new WaitForSeconds(0.2f);
      OnActiveBackButton();
    }

    public void DisplayDailogWithNoAnimate(int activeNumber, string sceneName)
    {
        DailogObj.SetActive(true);
        Debug.Log("Active Number :: " + activeNumber);
        GALMEZA.Audio.AudioManager.Instance.PlaySound("Sound/bonus" , "SFX" , Singleton<OptionData>.Instance._data.sfxVol);

        // The number-list prefab is loaded from Resources using the lower-cased scene name, so
        // "GamePlay_Galaxy" loads "Number/GPListofNumber_gameplay_galaxy". It is then re-parented
        // under imgObj with zeroed position and unit scale.
        GameObject objNumber = Instantiate(Resources.Load<GameObject>("Number/GPListofNumber_" + sceneName.ToLower()));
        objNumber.transform.SetParent(imgObj.transform);
        objNumber.transform.localPosition = Vector3.zero;
        objNumber.transform.localScale = Vector3.one;
        
        // Child names are one-based while activeNumber is zero-based. An activeNumber of 2 shows
        // "Number_3" and hides every other child whose name contains "Number_".
        int number = activeNumber + 1;
        string targetNumber = "Number_" + number;
        // GetComponentsInChildren includes the root itself, and a cloned root such as
        // "GPListofNumber_gameplay_galaxy(Clone)" also contains "Number_", so the loop hides the
        // root too.
        Transform[] trans = objNumber.GetComponentsInChildren<Transform>();
        foreach (Transform t in trans)
        {
            if (t.name == targetNumber)
			{
                t.gameObject.SetActive(true);
			}
            else if (t.name.Contains("Number_"))
			{
                t.gameObject.SetActive(false);
			}
        }
        // Re-activates the root that the loop may have just hidden, so the chosen number stays
        // visible.
        objNumber.SetActive(true);
    }

    public void UnDisplayDailogWithNoAnimate()
    {
        DailogObj.SetActive(false);
    }
    void OnSimpleEvent(Ev.Animation.DialogEvent ev)
    {
        if (ev.message == "fivekind_close")
        {
            OnActiveBackButton();
        }
    }

    void OnSetAnimationTrigger(string name) {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }

        animationDialog.SetTrigger(name);
    }
}
