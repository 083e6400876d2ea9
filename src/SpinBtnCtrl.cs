/*
 * Shows only the spin button whose name matches the active scene and keeps a reference to it.
 * After that, OnSetActiveSpinButton events show or hide that one button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpinBtnCtrl : MonoBehaviour {

	private static readonly NLog.Logger _logger = NLog.LoggerFactory.GetLogger("SpinBtnCtrl");
	[SerializeField]
	private GameObject[] buttonList;
	private GameObject currentBtn;

	// Use this for initialization
	void Start () 
	{
		string name = string.Empty;
		string nameTemp = string.Empty;
		var currentScene = SceneManager.GetActiveScene();
		// For example, scene "GP_Ocean" becomes "ocean" and matches a button named
		// "Btn_spin_Ocean"; the comparison ignores case.
		var sceneName = currentScene.name.Replace(@"GP_",string.Empty).ToLower();
		for (int i = 0; i < buttonList.Length; i++) 
		{
			name = buttonList[i].name;
			
			nameTemp = name.Replace(@"Btn_spin_",string.Empty).ToLower();
			
			// If several buttons match, the last one is kept; if none matches, currentBtn stays
			// null.
			if(nameTemp == sceneName)
			{
				currentBtn = buttonList[i];
				buttonList[i].SetActive(true);
			}
			else
			{
				buttonList[i].SetActive(false);
			}
		}
		
	}
	
	void OnEnable () 
	{
		EventManager.AddListener<SlotBarEvent.OnSetActiveSpinButton>(SetActiveSpinButton);
	}
	
	void OnDisable()
	{
	    EventManager.RemoveListener<SlotBarEvent.OnSetActiveSpinButton>(SetActiveSpinButton);
	}
	
	private void SetActiveSpinButton(SlotBarEvent.OnSetActiveSpinButton tEvent)
	{
		this.currentBtn.SetActive(tEvent._isActive);
	}
}
