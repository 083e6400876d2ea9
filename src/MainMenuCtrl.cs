/*
 * Main menu controller. On Start it plays the menu music and enables each world button from the
 * user's unlock map. Its Goto handlers play a click sound, stop the menu music and load a gameplay
 * scene through Loading.Load. Other handlers open the gift layer, pop a dialog blocker or toggle
 * the flag that RefreshScene reads.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using GALMEZA.Connect;

using NLog;

[NLogFilter]
public class MainMenuCtrl : MonoBehaviour
{
	public enum SlotMMSceneName
	{
		GALAXY,
		BURNOUT,
		AFFRICA,
		WIZARD,
		BLIT,
		WESTERN,
		NINJA,
		ZOMBIE,
	}

	[SerializeField] bool isUnlockAllLevel;
	bool[] isUnlockWorld;
	[SerializeField] Button[] worldBtn;
	private bool dislayDebugGameplayBtn = true;

	static readonly NLog.Logger _logger = NLog.LoggerFactory.GetLogger("MainMenuCtrl");

	void Start()
	{
        // Plays on the BGMMain channel at the volume stored in OptionData; the StopSound calls in
        // the handlers below use the same sound path.
        GALMEZA.Audio.AudioManager.Instance.PlaySound("Sound/select_theme", "BGMMain", Singleton<OptionData>.Instance._data.soundVol).Play();
        DebugModeActiveAll();

		// Keys of isUnlockWorld are indexes into worldBtn, so every key must be below
		// worldBtn.Length or the lookup throws IndexOutOfRangeException. Buttons with no key keep
		// their Inspector state.
		foreach (KeyValuePair<int,bool> item in Singleton<SlotUserManager>.Instance._userData.isUnlockWorld)
		{
			worldBtn[item.Key].interactable = item.Value;
		}
	}

	void DebugModeActiveAll()
	{

	}

	void RefreshScene()
	{
		if (dislayDebugGameplayBtn == true)
		{
		}
	}
	
	void OnEnable()
	{
		
	}

	void OnDisable()
	{
		
	}
	
	void OnActiveScrollMenu()
	{
	}

	
	void OnUpdateButtonactive()
	{
	}

	
	#region OnClicked Callback : Goto Scene
	void OnClickOkOnGameBalanceDialog()
	{
		DialogCtrl.instance.PopScreenBlocker("OnClickOkOnGameBalanceDialog");
	}

	/// <summary>
	/// Each Goto handler stops the menu music before loading, so it does not carry over into the
	/// gameplay scene.
	/// </summary>
	public void OnClicked_GotoSpacewars()
	{
		Helper.SFX.ClickSound();

        GALMEZA.Audio.AudioManager.Instance.StopSound("Sound/select_theme");

        Loading.Load("GP_Spacewars");
    }
	
	public void OnClicked_GotoCrazyDrive()
	{
		Helper.SFX.ClickSound();

        GALMEZA.Audio.AudioManager.Instance.StopSound("Sound/select_theme");

        Loading.Load("GP_Crazydrive");
    }	
	
	public void OnClicked_GotoSafari()
	{
		
		Helper.SFX.ClickSound();

        GALMEZA.Audio.AudioManager.Instance.StopSound("Sound/select_theme");

        Loading.Load("GP_Safari");
    }		
	
	public void OnClicked_GotoWestern()
	{
		Helper.SFX.ClickSound();

        GALMEZA.Audio.AudioManager.Instance.StopSound("Sound/select_theme");

        Loading.Load("GP_Western");
    }	
		
	public void OnClicked_GotoMystique()
	{
		Helper.SFX.ClickSound();

        GALMEZA.Audio.AudioManager.Instance.StopSound("Sound/select_theme");

        Loading.Load("GP_Mystique");
    }	
	
	public void OnClicked_GotoNinja()
	{
		Helper.SFX.ClickSound();

        GALMEZA.Audio.AudioManager.Instance.StopSound("Sound/select_theme");

        Loading.Load("GP_Ninja");
    }	
	/// <summary>
	/// The Buy and Goto handlers for Mafia load the same scene.
	/// </summary>
	public void OnClicked_BuyMafia()
	{
		Helper.SFX.ClickSound();

        GALMEZA.Audio.AudioManager.Instance.StopSound("Sound/select_theme");

        Loading.Load("GP_Mafia");
    }
	public void OnClicked_GotoMafia()
	{
		Helper.SFX.ClickSound();

        GALMEZA.Audio.AudioManager.Instance.StopSound("Sound/select_theme");

        Loading.Load("GP_Mafia");
    }

	public void OnClicked_GotoUndead()
	{
		Helper.SFX.ClickSound();

        GALMEZA.Audio.AudioManager.Instance.StopSound("Sound/select_theme");

        Loading.Load("GP_Undead");
    }

	void OnFinishBuyBlit()
	{
		Debug.Log("OnFinishBuyBlit");
		// Index 4 matches the position of BLIT in SlotMMSceneName.
		isUnlockWorld[4]= true;
	}

	void OnClicked_OpenLayerGift()
	{
		Helper.SFX.ClickSound();
		GameObject.FindObjectOfType<GiftCtrl>().OpenLayer();
	}

	void OnClicked_GotoBonusGame()
	{
        Helper.SFX.ClickSound();
		// Flips the flag; RefreshScene checks it only for true.
		dislayDebugGameplayBtn = (dislayDebugGameplayBtn == true) ? false : true;
		RefreshScene();
	}
	#endregion
}
