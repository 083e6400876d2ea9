/*
 * On start, takes the active scene's name, strips the GP_ prefix and lowercases it. It maps the
 * result to a slot key through a fixed table and stores that key in SlotMachine.currSceneName,
 * which SlotGenerateAnswer passes to SlotInfo lookups. It then starts that theme's background
 * track on the BGMMain channel at the saved sound volume.
 */
using System.Collections.Generic;
using GALMEZA.Audio;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SlotInitInfo : MonoBehaviour {

	Dictionary<string, string> sceneNameList;
	void Start () {

		var activeScene = SceneManager.GetActiveScene();

		// Example: scene GP_SpaceWars becomes spacewars, which the table maps to galaxy.
		string cScene =  activeScene.name.Replace("GP_", string.Empty).ToLower();
		Singleton<SlotMachine>.Instance.currSceneName = this.ConvertSceneName(cScene);

		Debug.Log ("SlotInfo :: OnStart ---> " + Singleton<SlotMachine> .Instance.currSceneName);
		this.PlayBGMNameByTheme(Singleton<SlotMachine>.Instance.currSceneName);

	}

	/// <summary>
	/// A scene name outside the eight keys makes the indexer throw KeyNotFoundException.
	/// </summary>
	string ConvertSceneName(string sceneName)
	{
		if (sceneNameList == null) {
			this.sceneNameList = new Dictionary<string, string> ();
		}
		sceneNameList.Add ("spacewars",		"galaxy");
		sceneNameList.Add ("crazydrive",	"burnout");
		sceneNameList.Add ("safari",		"africa");
		sceneNameList.Add ("mystique",		"wizard");
		sceneNameList.Add ("mafia",			"blit");
		sceneNameList.Add ("western",		"western");
		sceneNameList.Add ("ninja",			"ninja");
		sceneNameList.Add ("undead",		"zombie");

		return sceneNameList [sceneName];

	}

    // Update is called once per frame
    void Update () {

	}

	/// <summary>
	/// Each key from ConvertSceneName picks its own track. blit plays the mafia track, and any
	/// other name falls back to the galaxy track.
	/// </summary>
	void PlayBGMNameByTheme(string sceneName)
	{
		
		var volume = Singleton<OptionData>.Instance._data.soundVol;
		switch (sceneName)
		{
			case "galaxy":
				AudioManager.Instance.PlaySound("Sound/galaxy_theme",	"BGMMain", volume, true);
				break;
			case "burnout":
				AudioManager.Instance.PlaySound("Sound/burnout_theme",	"BGMMain", volume, true);
				break;
			case "africa":
				AudioManager.Instance.PlaySound("Sound/africa_theme",	"BGMMain", volume, true);
				break;
			case "wizard":
				AudioManager.Instance.PlaySound("Sound/wizard_theme",	"BGMMain", volume, true);
				break;
			case "western":
				AudioManager.Instance.PlaySound("Sound/western_theme",	"BGMMain", volume, true);
				break;
			case "blit":
				AudioManager.Instance.PlaySound("Sound/mafia_theme",	"BGMMain", volume, true);
				break;
			case "zombie":
				AudioManager.Instance.PlaySound("Sound/zombie_theme",	"BGMMain", volume, true);
				break;
			case "ninja":
				AudioManager.Instance.PlaySound("Sound/ninja_theme",	"BGMMain", volume, true);
				break;
			default:
				AudioManager.Instance.PlaySound("Sound/galaxy_theme",	"BGMMain", volume, true);
				break;
				
		}
	}
}
