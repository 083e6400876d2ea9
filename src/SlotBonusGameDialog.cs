/*
 * Shows a bonus-game congratulation panel, created by SlotDialog.ShowBonusDialog from the scene's
 * SceneContainer prefab. Its back action hides the panel, fires OnExitDialog and destroys the
 * object.
 */
using UnityEngine;
using System.Collections;

public class SlotBonusGameDialog : MonoBehaviour {

	[SerializeField] private GameObject DailogObj;

  public delegate void OnDailogEvent();
  public event OnDailogEvent OnExitDialog = delegate { };
	
	// Use this for initialization
	void Start () {
	
	}

    void OnEnable() {
    }
    void OnDisable() {
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnActiveBackButton()
    {

        UnDisplayDailogWithNoAnimate();
        OnExitDialog();
        Destroy(gameObject);
    }

	/// <summary>
	/// Destroys the object after 0.2 seconds without raising OnExitDialog.
	/// </summary>
	IEnumerator finishExitMessageBox ()
	{
		yield return new WaitForSeconds(0.2f);
		Destroy(gameObject);
	}

    public void DisplayDailogWithNoAnimate()
    {
        DailogObj.SetActive(true);
    }

	public void UnDisplayDailogWithNoAnimate()
	{
		DailogObj.SetActive(false);
	}
}
