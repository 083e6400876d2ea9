/*
 * Shows a free-spin start panel with the spin count and an intro sound. It closes itself when a
 * dialog event with the message "begin_freespin_close" arrives: it hides, fires OnExitDialog for
 * the callback registered through SlotDialog.ShowFreeSpinBeginDialog, and destroys its own
 * GameObject.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FreeSpinBeginDialog : MonoBehaviour {

	[SerializeField] private GameObject DailogObj;
    [SerializeField] private Animator animationDialog;

  public delegate void OnDailogEvent();
  public event OnDailogEvent OnExitDialog = delegate { };
	[SerializeField] private Text freespinText;
	
	// Use this for initialization
	void Start () {
        // Listening from Start until OnDestroy keeps the subscription independent of whether
        // DailogObj is currently shown.
        EventManager.AddListener<Ev.Animation.DialogEvent>(OnSimpleEvent);
  }

    void OnDestroy() {
        EventManager.RemoveListener<Ev.Animation.DialogEvent>(OnSimpleEvent);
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
    }

    void OnActiveBackButton()
    {
    }

    public void ShowDialog(int freespinCount) {
		freespinText.text = freespinCount.ToString();
		DisplayDailogWithNoAnimate();
	}

	IEnumerator FreeSpinStartWIthDelay ()
	{
		yield return new WaitForSeconds(30);
		finishExitMessageBox();
	}

	/// <summary>
	/// The steps run in order: hide, notify, then destroy. OnExitDialog starts as an empty
	/// delegate, so invoking it with no subscriber does not throw.
	/// </summary>
	void finishExitMessageBox() {
        DailogObj.SetActive(false);
        if (OnExitDialog != null)
        {
            OnExitDialog();
        }
        Destroy(gameObject);
    }

    public void DisplayDailogWithNoAnimate() {
        DailogObj.SetActive(true);
        GALMEZA.Audio.AudioManager.Instance.PlaySound("Sound/bonus_intro", "SFX", Singleton<OptionData>.Instance._data.sfxVol);
    }

    public void UnDisplayDailogWithNoAnimate()
    {
        DailogObj.SetActive(false);
    }

    void OnSimpleEvent(Ev.Animation.DialogEvent ev)
    {
        if (ev.message == "begin_freespin_close")
        {
            finishExitMessageBox();
        }
    }

    /// <summary>
    /// Null or empty names are ignored; any other name is set as a trigger on the dialog's
    /// Animator.
    /// </summary>
    void OnSetAnimationTrigger(string name) {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }

        animationDialog.SetTrigger(name);
    }
}
