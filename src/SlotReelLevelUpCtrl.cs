/*
 * Handles level-up results. A success plays the level-up sound if one is mapped, then shows the
 * level-up dialog. When that dialog closes, it shows an unlock dialog if the event named a scene
 * other than "none". Every path, failure included, ends by queuing
 * SlotLevelEvent.OnCompleteShowDialog so the next step of the result sequence can start.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SlotReelLevelUpCtrl:MonoBehaviour
{
	private AudioSource sfxLevelUp;
	private static readonly NLog.Logger _logger = NLog.LoggerFactory.GetLogger("SlotReelLevelUpCtrl");
	private string unlockWorldName;
	void Start ()
	{
		
	}
	

	void OnEnable()
	{
		EventManager.AddListener<SlotLevelUpEvent.OnSucessfullLevelUp>(OnGameLevelUp);
		EventManager.AddListener<SlotLevelUpEvent.OnFailLevelUp>(OnGameNotLevelUp);
	}

	void OnDisable()
	{
		EventManager.RemoveListener<SlotLevelUpEvent.OnSucessfullLevelUp>(OnGameLevelUp);
		EventManager.RemoveListener<SlotLevelUpEvent.OnFailLevelUp>(OnGameNotLevelUp);
	}

	private void OnGameLevelUp(SlotLevelUpEvent.OnSucessfullLevelUp tEvent)
	{
		if(sfxLevelUp)
		{
			sfxLevelUp.Play();
		}
		// Kept in a field because the dialog callback takes no arguments; OnLevelUpDialogComplete
		// reads the name when the dialog closes.
		unlockWorldName = tEvent.unlockSceneName;
		SlotDialog.ShowLevelUPDialog(OnLevelUpDialogComplete,tEvent.maxbet,tEvent.bonus);
		
	}

	private void OnGameNotLevelUp(SlotLevelUpEvent.OnFailLevelUp tEvent)
	{
		EventManager.QueueEvent(new SlotLevelEvent.OnCompleteShowDialog());
	}

	private void OnLevelUpDialogComplete()
	{
		// Null, empty and "none" all skip the unlock dialog, and both outcomes queue the same
		// completion event.
		if(!string.IsNullOrEmpty(unlockWorldName))
		{
			if( unlockWorldName!= "none")
			{
				SlotDialog.ShowUnlockNewGameDialog(OnCompleteUnlockGame,unlockWorldName);
			}
			else
			{
			   OnFailUnlockGame();	
			}
		}
		else
		{
			OnFailUnlockGame();			
		}		
	}

	private void OnFailUnlockGame()
	{
		_logger.Trace("OnFailUnlockGame");
		EventManager.QueueEvent(new SlotLevelEvent.OnCompleteShowDialog());
	}
	private void OnCompleteUnlockGame()
	{
		
		Debug.LogError("OnCompleteUnlockGame");
		EventManager.QueueEvent(new SlotLevelEvent.OnCompleteShowDialog());
	}


	private void InitSound()
	{
		Transform _soundCont = transform.Find("SoundObjs");
		MapSound(_soundCont.Find("sfxLevelUp"),ref sfxLevelUp);
	}

	/// <summary>
	/// Leaves player unchanged when the child is missing or has no AudioSource, so callers must
	/// null-check before Play.
	/// </summary>
	private void MapSound(Transform soundCont,ref AudioSource player)
	{
		if(soundCont)
		{
			var sfx = soundCont.GetComponent<AudioSource>();
			if(sfx)
			{
				player = sfx;
			}
		}
	}
}
