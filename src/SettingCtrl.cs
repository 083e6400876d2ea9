/*
 * Handles the settings, info and buy-coin layers, keeping the sound and notification choices in
 * PlayerPrefs. Opening the settings layer calls InitSettingScene, which sets the on/off buttons
 * from stored values; the click handlers flip the buttons and save the new value. Facebook login
 * and logout both lead to PreScene, while restore and buy-coin requests go to OpenIAB and
 * OpenIABCtrl.
 */
using UnityEngine;
using UnityEngine.UI;

using OnePF;
using GALMEZA.Dialog;

public class SettingCtrl : MonoBehaviour {


	[SerializeField]
	private GameObject layerSetting;

	[SerializeField]
	private GameObject layerInfo;

	[SerializeField]
	private GameObject layerBuyCoin;

	[SerializeField]
	private GameObject sectionFacebookIsLogin;

	[SerializeField]
	private GameObject sectionFacebookNotLogin;

	[SerializeField]
	private GameObject fbProfileImg;

	[SerializeField]
	private Text textFbUsername;

	[SerializeField]
	private GameObject btnSoundOn;

	[SerializeField]
	private GameObject btnSoundOff;

	[SerializeField]
	private GameObject btnNotificationOn;

	[SerializeField]
	private GameObject btnNotificationOff;

	[SerializeField]
	private Text textUserID;

	void Start () {
	
	}
	
	void Update () {
	
	}


	public void InitSettingScene(){
		// Missing keys default to on: 1 for notifications and 1.0 for sound volume.
		int _notification = PlayerPrefs.GetInt ("setting_notification", 1);
		if (_notification == 1) {
			btnNotificationOn.SetActive(true);
			btnNotificationOff.SetActive(false);
		} else {
			btnNotificationOn.SetActive(false);
			btnNotificationOff.SetActive(true);
		}

		float _sound_volumn = PlayerPrefs.GetFloat ("setting_sound_volumn", 1.0f);
		// Only a stored volume of exactly 1 counts as on; 0 or any other value shows the off
		// button.
		if (_sound_volumn == 1f) {
			btnSoundOn.SetActive(true);
			btnSoundOff.SetActive(false);
		} else {
			btnSoundOn.SetActive(false);
			btnSoundOff.SetActive(true);
		}

		// Leaves the user ID text unchanged when usernameCode is null or empty.
		if(!string.IsNullOrEmpty(Singleton<SlotUserManager>.Instance._userData.usernameCode)){
			textUserID.text = Singleton<SlotUserManager>.Instance._userData.usernameCode;
		}

		this.RefreshSettingScene ();
	}

	void SetSound(bool b){
		if (b) {
			AudioListener.volume = 1.0f;
		} else {
			AudioListener.volume = 0.0f;
		}
		
		// Saves the volume just set, 1 or 0, which InitSettingScene reads back on the next open.
		PlayerPrefs.SetFloat("setting_sound_volumn", AudioListener.volume);
		PlayerPrefs.Save();
	}

	void SetNotification(bool b){
		Debug.LogWarning("Function SetNotification() not implemented yet");
		int value = (b) ? 1 : 0;
		// Only the preference is stored: 1 for on, 0 for off.
		PlayerPrefs.SetInt ("setting_notification", value);
		PlayerPrefs.Save();
	}

	void OnClicked_FbLogin(){

		layerSetting.SetActive (false);
		Application.LoadLevel ("PreScene");
		
	}

	void OnClicked_FbLogout(){
		fbProfileImg.SetActive(false);
		this.RefreshSettingScene ();
		// Ends both the Facebook and the user session before PreScene loads.
		Singleton<FBManager>.Instance.LogOut ();
		Singleton<SlotUserManager>.Instance.LogOutActive ();
		Application.LoadLevel ("PreScene");

	}

	void OnClicked_SoundOn(){
		btnSoundOn.SetActive(true);
		btnSoundOff.SetActive(false);
		SetSound (true);
	}

	void OnClicked_SoundOff(){
		btnSoundOn.SetActive(false);
		btnSoundOff.SetActive(true);
		SetSound(false);
	}

	void OnClicked_NotificationOn(){
		btnNotificationOn.SetActive(true);
		btnNotificationOff.SetActive(false);

		SetNotification (true);
	}

	void OnClicked_NotificationOff(){
		btnNotificationOn.SetActive(false);
		btnNotificationOff.SetActive(true);

		SetNotification (false);
	}

	void OnClicked_RestorePurchase(){
		Debug.Log ("OnClicked_RestorePurchase");
		// OpenIABCtrl's restore callbacks handle the result, re-querying and consuming owned
		// purchases.
		OpenIAB.restoreTransactions();
	}



	void LoginCallback(){
		
		PleaseWaitCtrl.instance.PopScreenBlocker (string.Empty);
		Debug.LogError ("FBCALLBACK");
		RefreshSettingScene ();
	}
	
	void FBLoadProfilePicCallback(){

	}


	void OnClicked_OpenLayerBuyCoin(){

		// Requires an OpenIABCtrl to have run Start, since instance is set there.
		OpenIABCtrl.instance.OpenLayerBuyCoin();
	}
	
	void OnClicked_CloseLayerBuyCoin(){
		
	}

	void OnClicked_OpenLayerInfo(){
		layerInfo.SetActive (true);
		layerSetting.SetActive (false);

		MoveObjectToCameraFront (layerInfo);
	}
	
	void OnClicked_CloseLayerInfo(){
		layerInfo.SetActive (false);
		layerSetting.SetActive (true);
	}

	void OnClicked_CloseSettingLayer(){
		layerSetting.SetActive (false);
	}


	
	void OnClicked_CutomerSupport(){

		layerInfo.SetActive (false);
		layerSetting.SetActive (false);

		// Hides both layers before opening the support page.
		Application.OpenURL ("http://support-host.example/web/support/");
	}


	void OnClicked_OpenSettingLayer(){
		layerSetting.SetActive (true);

		MoveObjectToCameraFront (layerSetting);

		// Reloads the stored settings into the buttons each time the layer opens.
		this.InitSettingScene ();
	}

	void RefreshSettingScene(){
	}

	void MoveObjectToCameraFront( GameObject layer ){
	}
}
