using UnityEngine.UI;

public static partial class SceneTable
{
	// The slot scenes' settings panel, opened from the upper bar (SlotUpperBarEvent.OnOpenLayerSetting); its on/off
	// buttons, Facebook button and name/version texts sit inside the panel, which starts hidden.
	static void GamePlaySettings()
	{
		var c = Make("SettingController").AddComponent<SettingController>();
		var panel = Make("SettingPanel", c.gameObject);
		Set(c, "settingPanel", panel);
		foreach (var f in new[] { "soundOn", "soundOff", "sfxOn", "sfxOff", "FBConnectBtn" })
			Set(c, f, Make(f, panel));
		Set(c, "nameText", Add<Text>("nameText", panel));
		Set(c, "versionText", Add<Text>("versionText", panel));
		panel.SetActive(false);
	}
}
