/*
 * Checks that turning sound and SFX off in the slot scene's settings panel mutes the live audio
 * and survives a restart into PreScene on the same data, and that an empty data path starts with
 * sound on at full volume.
 */
using GALMEZA.Audio;
using UnityEngine;
using Xunit;

// The slot scene's settings panel saves the options; LoadOptionCtrl (PreScene) applies them at the next start.
public class SettingsTests
{
	/// <summary>
	/// Reads the volume of the AudioSource held in the named sound's private _source field.
	/// </summary>
	static float Volume(string sound) => SceneTable.Get<AudioSource>(AudioManager.Instance.GetSound(sound), "_source").volume;

	[Fact]
	public void OptionsSavedInThePanelAreLoadedAtTheNextStart()
	{
		using var kit = new TestKit();
		GamePlayFlow.Enter(kit);
		Assert.Equal(1f, Volume("Sound/galaxy_theme"));
		kit.Send("SlotMachineUpperBarButtonController", "OnSettingButtonActive");
		// The tenth of a second lets the panel appear before it is looked up.
		kit.Run(0.1f);
		Assert.NotNull(kit.FindObject("SettingPanel"));
		Assert.Equal(GamePlayFlow.User.usernameCode, kit.FindObject("nameText").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(Application.version, kit.FindObject("versionText").GetComponent<UnityEngine.UI.Text>().text);
		kit.Send("SettingController", "TurnOnOffSound");
		kit.Send("SettingController", "TurnOnOffSFX");
		Assert.Equal(0f, Volume("Sound/galaxy_theme"));
		Assert.Equal(0f, AudioManager.Instance.GetChannel("SFX_MOVE", false).masterVolume);
		kit.Send("SettingController", "CloseSettingPanel");
		Assert.Null(kit.FindObject("SettingPanel"));

		// Restart resets the engine but keeps DataPath, so PreScene loads what the panel saved.
		kit.Restart("PreScene");
		var data = Singleton<OptionData>.Instance._data;
		Assert.False(data.isSoundOn || data.isSFXOn);
		Assert.Equal(0f, data.sfxVol);
		Assert.Equal(0f, Volume("Sound/main_theme_loop"));
		Assert.Equal(0f, AudioManager.Instance.GetChannel("SFX", false).masterVolume);
	}

	[Fact]
	public void NoSavedOptionsGiveTheDefaults()
	{
		// Each new kit gets an empty temporary data path, so no saved options exist.
		using var kit = new TestKit("PreScene");
		var data = Singleton<OptionData>.Instance._data;
		Assert.True(data.isSoundOn && data.isSFXOn);
		Assert.Equal(1f, data.sfxVol);
		Assert.Equal(1f, Volume("Sound/main_theme_loop"));
	}
}
