/*
 * Loads saved options on start and applies them to the audio channels. A missing file gives
 * default options. The sound and SFX flags decide the volumes, which are always forced to exactly
 * 1 or 0, overwriting any saved volume value. The main theme loop is then started at the resulting
 * music volume.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using DevionGames.UIWidgets;
using GALMEZA.Audio;
using UnityEngine;

public class LoadOptionCtrl : MonoBehaviour 
{

	// Use this for initialization
	void Start (){
		LoadOption();
	}


	// Update is called once per frame
	void Update () {
		
	}



	public void LoadOption()
	{
		if (File.Exists(Application.persistentDataPath + "/savedOption.dat"))
		{
			// Read as the JSON text SettingController saves; an empty file gives the defaults.
			Singleton<OptionData>.Instance._data = JsonUtility.FromJson<GameOption>(File.ReadAllText(Application.persistentDataPath + "/savedOption.dat")) ?? new GameOption();
		}else
		{
			Singleton<OptionData>.Instance._data = new GameOption();
		}

		SetSetting();
	}

	void SetSetting()
	{
		// Sound is applied before SFX; SetSoundOn also starts the theme music, so music plays as
		// soon as options load.
		SetSoundOn(Singleton<OptionData>.Instance._data.isSoundOn);
		SetSFXOn(Singleton<OptionData>.Instance._data.isSFXOn);
	}


	void SetSoundOn(bool isOn)
	{
		if(isOn)
		{
			Singleton<OptionData>.Instance._data.isSoundOn = true;
			Singleton<OptionData>.Instance._data.soundVol = 1f ;

			SetVolumnSound(1f);
		}else
		{
			Singleton<OptionData>.Instance._data.isSoundOn = false;
			Singleton<OptionData>.Instance._data.soundVol = 0f;

			SetVolumnSound(0f);
		}

		// The music starts even when sound is off, just at volume 0 on the "BGMMain" channel, so
		// turning sound on later only needs the volume changed.
		AudioManager.Instance.PlaySound("Sound/main_theme_loop", "BGMMain", Singleton<OptionData>.Instance._data.soundVol, true, null, 0f, true);

	}

	void SetSFXOn(bool isOn)
	{
		if(isOn)
		{
			Singleton<OptionData>.Instance._data.isSFXOn = true;
			Singleton<OptionData>.Instance._data.sfxVol = 1f;

			SetVolumnSFX(1f);

		}else
		{
			Singleton<OptionData>.Instance._data.isSFXOn = false;
			Singleton<OptionData>.Instance._data.sfxVol = 0f;

			SetVolumnSFX(0f);
		}
	}

	void SetVolumnSound(float tVol)
	{
		AudioManager.Instance.SetChannelVolume("BGMMain", tVol);
	}

	void SetVolumnSFX(float tVol)
	{
		AudioManager.Instance.SetChannelVolume("SFX", tVol);
		// Both SFX channels share one volume, so movement sounds follow the SFX toggle.
		AudioManager.Instance.SetChannelVolume("SFX_MOVE", tVol);
	}

	/// <summary>
	/// Restricts binary deserialization: a type name is looked up in GameOption's assembly first,
	/// then by its assembly-qualified name. Only types from that assembly, primitives, enums and
	/// string are returned; any other type, or one that cannot be found, throws
	/// SerializationException.
	/// </summary>
	sealed class OptionDataBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = typeof(GameOption).Assembly.GetType(typeName) ?? Type.GetType(typeName + ", " + assemblyName, false);
			if (type != null && (type.Assembly == typeof(GameOption).Assembly || type.IsPrimitive || type.IsEnum || type == typeof(string)))
				return type;

			throw new SerializationException("Unexpected type in option data: " + typeName);
		}
	}

}
