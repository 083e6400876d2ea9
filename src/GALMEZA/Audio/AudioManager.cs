/*
 * Keeps one persistent audio object that creates, tracks and updates sounds grouped into named
 * channels. Instance builds that object on first use, keeps it across scene loads and gives it an
 * AudioListener. NewSound and PlaySound add one AudioSource component per sound to the object and
 * register the sound in a set. Each sound's finish event is hooked so the sound drops out of the
 * set, and Update steps every registered sound each frame. Channels are created on demand by name
 * and carry the master volume that SetChannelVolume clamps to 0..1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

namespace GALMEZA.Audio
{
	public class AudioManager : MonoBehaviour
	{
		static AudioManager _instance;
		public Dictionary<string, Channel> _channels = new Dictionary<string, Channel>();
		public HashSet<Sound> sounds = new HashSet<Sound>();

		public static AudioManager Instance
		{
			get
			{
				if (_instance == null)
				{
					var obj = new GameObject("Audio Manager");
					DontDestroyOnLoad(obj);
					_instance = obj.AddComponent<AudioManager>();
					obj.AddComponent<AudioListener>();
				}

				return _instance;
			}
		}

		#region sound
		public Sound GetSound(string soundName)
		{
			// Copies the set and returns the first sound with the name, or null. When names
			// repeat, which one is found follows the set's enumeration order.
			return sounds.ToList().Find(s => s.name == soundName);
		}

		public void StopSound(string soundName)
		{
			var sound = GetSound(soundName);
			if (sound != null)
				sound.Finish();
		}

		public void StopAllSoundsFromChannel(string channelName)
		{
			var soundsInChannel = GetSoundsFromChannel(channelName);
			foreach (var eSound in soundsInChannel)
				eSound.Finish ();
		}

		public Sound[] GetSoundsFromChannel(string channel)
		{
			// Returned as an array, so callers can finish these sounds while looping over the
			// result, even though finishing removes them from the set.
			return sounds.Where(s => s.channel.name == channel).ToArray();
		}
		#endregion;

		#region channel
		public Channel GetChannel(string channelName, bool createIfNotExist)
		{
			if(!_channels.ContainsKey(channelName))
			{
				if(createIfNotExist)
					_channels.Add(channelName, new Channel(channelName));
				else
					return null;
			}

			return _channels[channelName];
		}

		public void SetChannelVolume(string channelName, float volume)
		{
			var channel = GetChannel(channelName, true);
			if(channel != null)
				channel.masterVolume = Mathf.Clamp(volume, 0f, 1f);
		}
		#endregion;

		#region new api
		public Sound NewSound(string soundName, string channel = "default", float volume = 1f, bool loop = false, Action<Sound> onFinishedCallback = null, bool stopOtherSoundsInChannel = false)
		{
			volume = Mathf.Clamp(volume, 0f, 1f);

			if (stopOtherSoundsInChannel) {
				var soundsInChannels = GetSoundsFromChannel (channel);
				foreach (var eSound in soundsInChannels)
					eSound.Finish ();
			}

			var chanelObj = GetChannel(channel, true);
			// Every sound gets its own AudioSource on the manager's object.
			var sound = new Sound (soundName, chanelObj, gameObject.AddComponent<AudioSource> (), loop);
			RegisterSound (sound);
			sound.volume = volume;
			// The caller's callback is added after RegisterSound has hooked UnRegisterSound, so it
			// comes second in the event's subscription order.
			if (onFinishedCallback != null)
				sound.EventOnFinished += onFinishedCallback;

			return sound;
		}

		public Sound PlaySound(string soundName, string channel = "default", float volume = 1f, bool loop = false, Action<Sound> onFinishedCallback = null, float delay = 0f, bool stopOtherSoundsInChannel = false)
		{
			var sound = NewSound(soundName, channel, volume, loop, onFinishedCallback, stopOtherSoundsInChannel);

			// A delay of zero or less plays at once.
			if (delay > 0)
				sound.Play (delay);
			else
				sound.Play();

			return sound;
		}

		void RegisterSound(Sound sound)
		{
			sounds.Add(sound);
			sound.EventOnFinished += UnRegisterSound;
		}

		void UnRegisterSound(Sound sound)
		{
			sounds.Remove(sound);
		}
		#endregion;

		void Update()
		{
			// Iterates over a copy, so a sound that finishes and unregisters during this loop does
			// not change the collection being enumerated.
			sounds.ToList ().ForEach (sound => sound.Update());
		}
	}
}
