using UnityEngine;

/// <summary>
/// Shown when a bonus line starts the bonus game. It closes on the DialogEvent
/// "begin_bonus_close" from its closing animation, then OnExitDialog runs and the dialog is gone.
/// </summary>
public class BonusGameBeginDialog : MonoBehaviour {

	[SerializeField] private GameObject DailogObj;

	public delegate void OnDailogEvent();
	public event OnDailogEvent OnExitDialog = delegate { };

	void Start () {
		EventManager.AddListener<Ev.Animation.DialogEvent>(OnSimpleEvent);
	}

	void OnDestroy() {
		EventManager.RemoveListener<Ev.Animation.DialogEvent>(OnSimpleEvent);
	}

	public void ShowDialog() {
		DailogObj.SetActive(true);
	}

	void finishExitMessageBox() {
		DailogObj.SetActive(false);
		OnExitDialog();
		Destroy(gameObject);
	}

	void OnSimpleEvent(Ev.Animation.DialogEvent ev) {
		if (ev.message == "begin_bonus_close") {
			finishExitMessageBox();
		}
	}
}
