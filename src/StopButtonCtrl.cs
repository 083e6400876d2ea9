/*
 * Finds the stop button for the active scene and hides every button and the auto-spin bar at
 * Start. Each OnSetActiveStopButton event then shows or hides the bar and that button together,
 * and sets the button's interactable state to match.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StopButtonCtrl : MonoBehaviour {

	private static readonly NLog.Logger _logger = NLog.LoggerFactory.GetLogger("StopButtonCtrl");
	[SerializeField]
	private GameObject[] buttonList;
	private Button currentBtn;
	[SerializeField]
	private GameObject autoSpinBar;

	// Use this for initialization
	void Start () 
	{
		string name = string.Empty;
		string nameTemp = string.Empty;
		var currentScene = SceneManager.GetActiveScene();
		// For example, scene "GP_Ocean" matches "Btn_stop_Ocean" without regard to case.
		var sceneName = currentScene.name.Replace(@"GP_",string.Empty).ToLower();
		for (int i = 0; i < buttonList.Length; i++) 
		{
			name = buttonList[i].name;	
			nameTemp = name.Replace(@"Btn_stop_",string.Empty).ToLower();	
			if(nameTemp == sceneName)
			{
				// The matching button also starts hidden; only its Button component is kept for
				// later toggling.
				buttonList[i].SetActive(false);
				currentBtn = buttonList[i].GetComponent<Button>();
			}
			else
			{
				buttonList[i].SetActive(false);
			}
		}
		autoSpinBar.SetActive(false);
		
	}
	
	void OnEnable () 
	{
		EventManager.AddListener<SlotBarEvent.OnSetActiveStopButton>(SetActiveStopBtn);
	}
	
	void OnDisable()
	{
	    EventManager.RemoveListener<SlotBarEvent.OnSetActiveStopButton>(SetActiveStopBtn);
	}
	
	private void SetActiveStopBtn(SlotBarEvent.OnSetActiveStopButton tEvent)
	{
		this.autoSpinBar.SetActive(tEvent._isActive);
		this.currentBtn.gameObject.SetActive(tEvent._isActive);
		this.currentBtn.interactable = tEvent._isActive;
	}
}
