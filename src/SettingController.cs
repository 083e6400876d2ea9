/*
 * Runs the settings panel and keeps the sound and SFX on/off choices in a JSON file under
 * Application.persistentDataPath. LoadOption reads the file at Start, falls back to defaults, and
 * applies the flags through SetSoundOn and SetSFXOn. Those methods update the flag, swap the
 * on/off icons, set the audio channel volumes and mirror the volume into the OptionData singleton.
 * The toggle buttons flip a flag through the same methods. CloseSettingPanel saves the file, hides
 * the panel and queues events to restore the upper and lower bars.
 */
using System;
using System.IO;
using GALMEZA.Audio;
using GALMEZA.Connect;
using GALMEZA.Connect.Event;
using GALMEZA.Dialog;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serialized with JsonUtility; the constructor's defaults (both on, volume 1) are what a new or
/// unreadable save yields.
/// </summary>
[Serializable]
public class GameOption
{
	public bool isSoundOn;
	public bool isSFXOn;
	public float soundVol;
	public float sfxVol;
	public GameOption() {
		isSoundOn = true;
		isSFXOn = true;
		soundVol = 1.0f;
		sfxVol = 1.0f;
	}
}

public class SettingController : MonoBehaviour
{
	[SerializeField] GameObject settingPanel;
	[SerializeField] GameObject soundOn;
	[SerializeField] GameObject soundOff;
	[SerializeField] GameObject sfxOn;
	[SerializeField] GameObject sfxOff;
	[SerializeField] GameObject FBConnectBtn;
	[SerializeField] Text nameText;
	[SerializeField] Text versionText;
	
	GameOption optionData;
	
	
	void Start () {
		LoadOption();
		
		// The Facebook connect button is shown only when the user is not already logged in to
		// Facebook.
		if(Singleton<FBManager>.Instance.IsLogin())
		{
			FBConnectBtn.SetActive(false);
		}
		else
		{
			FBConnectBtn.SetActive(true);
		}
	}
	
	void OnEnable(){
		EventManager.AddListener<SlotUpperBarEvent.OnOpenLayerSetting>(Open_Setting);
	}
	
	void OnDisable(){
		EventManager.RemoveListener<SlotUpperBarEvent.OnOpenLayerSetting>(Open_Setting);
	}
	
	public void Open_Setting(SlotUpperBarEvent.OnOpenLayerSetting tEvent){
		nameText.text = SlotUserManager.Instance._userData.usernameCode;
		versionText.text = Application.version;
		settingPanel.SetActive ( true );
	}
	
	public void LoadOption()
	{
		// A missing file, a read or parse exception, and a parse that returns null all end with
		// default options.
		if (File.Exists(Application.persistentDataPath + "/savedOption.dat"))
        {
            try
            {
                optionData = JsonUtility.FromJson<GameOption>(File.ReadAllText(Application.persistentDataPath + "/savedOption.dat"));
            }
            catch (Exception)
            {
                optionData = null;
            }
            if (optionData == null)
            {
                optionData = new GameOption();
            }
        }
		else {
			optionData = new GameOption();
		}
		
		// The loaded flags are applied at once, so UI icons and channel volumes match the saved
		// file before the panel is opened.
		SetSetting ();
	}
	
	public void SaveOption()
	{
        // The whole options object is overwritten each time; nothing is merged with the old file.
        File.WriteAllText(Application.persistentDataPath + "/savedOption.dat", JsonUtility.ToJson(optionData));
	}
	
	public void CloseSettingPanel()
	{
		SaveOption();
		settingPanel.SetActive ( false );
		// Hiding the panel alone does not restore the bars; these two events make the lower bar
		// interactable and the upper bar active again.
		EventManager.QueueEvent( new SlotEvent.OnEnableInteracableLowerBar() );
		EventManager.QueueEvent( new SlotEvent.OnActiveUpperBarEvent() );
	}
	
	public void TurnOnOffSound(){
		if(optionData == null){
			optionData = new GameOption();
		}
		
		// Guarded against a null optionData so a toggle pressed before LoadOption still works,
		// starting from the defaults.
		if(optionData.isSoundOn)
		{
			SetSoundOn ( false );
		}
		else {
			SetSoundOn ( true );
		}
	}
	
	public void TurnOnOffSFX(){
		if(optionData == null){
			optionData = new GameOption();
		}
		
		if(optionData.isSFXOn)
		{
			SetSFXOn ( false );
		}
		else {
			SetSFXOn ( true );
		}
	}
	
	public void OnClick_FacbookBTN(){
	}
	
	#region SETVOLUMN
	void SetVolumnSound(float tVol){
		AudioManager.Instance.SetChannelVolume ( "BGMMain", tVol );
	}
	
	
	/// <summary>
	/// SFX covers two channels, so both get the same volume.
	/// </summary>
	void SetVolumnSFX(float tVol){
		AudioManager.Instance.SetChannelVolume ( "SFX", tVol );	
		AudioManager.Instance.SetChannelVolume ( "SFX_MOVE", tVol );
	}
	#endregion
	
	#region SETONOFF
	void SetSetting(){
		SetSoundOn(optionData.isSoundOn);
		SetSFXOn ( optionData.isSFXOn );
	}
	
	/// <summary>
	/// Sound is on or off only: volume goes to 1 or 0, with no level in between.
	/// </summary>
	void SetSoundOn(bool isOn){
		if(isOn){
			optionData.isSoundOn = true;
			soundOn.SetActive ( true );
			soundOff.SetActive ( false );
			SetVolumnSound ( 1f );
			Singleton<OptionData>.Instance._data.soundVol = 1f;
		}
		else {
			optionData.isSoundOn = false;
			
			soundOn.SetActive ( false );
			soundOff.SetActive ( true );
			SetVolumnSound ( 0f );
			Singleton<OptionData>.Instance._data.soundVol = 0f;
		}
	}
	
	void SetSFXOn(bool isOn){
		if(isOn){
			optionData.isSFXOn = true;
			sfxOn.SetActive ( true );
			sfxOff.SetActive ( false );
			SetVolumnSFX ( 1f );
			Singleton<OptionData>.Instance._data.sfxVol = 1f;
		}
		else {
			optionData.isSFXOn = false;
			sfxOn.SetActive ( false );
			sfxOff.SetActive ( true );
			SetVolumnSFX ( 0f );
			Singleton<OptionData>.Instance._data.sfxVol = 0f;
		}
	}
	#endregion
}
