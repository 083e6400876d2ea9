using UnityEngine;
using System;

namespace GALMEZA.Audio
{
	/// <summary>
	/// One clip, loaded from Resources by its name, played on its own AudioSource. A non-looping
	/// sound finishes when its clip ends; Finish stops it, removes the AudioSource and raises
	/// EventOnFinished once.
	/// </summary>
	public class Sound
	{
		public string name { get; private set; }
		public Channel channel { get; private set; }
		public event Action<Sound> EventOnFinished;

		AudioSource _source;
		float _volume = 1f;
		bool _started;
		bool _finished;

		public Sound(string soundName, Channel channel, AudioSource source, bool loop)
		{
			name = soundName;
			this.channel = channel;
			_source = source;
			_source.clip = Resources.Load<AudioClip>(soundName);
			_source.loop = loop;
		}

		/// <summary>
		/// The AudioSource plays at volume times the channel's masterVolume.
		/// </summary>
		public float volume
		{
			get { return _volume; }
			set
			{
				_volume = value;
				ApplyVolume();
			}
		}

		/// <summary>
		/// Called again by the channel when its masterVolume changes.
		/// </summary>
		internal void ApplyVolume()
		{
			_source.volume = _volume * channel.masterVolume;
		}

		public void Play()
		{
			Play(0f);
		}

		public void Play(float delay)
		{
			if (_finished)
				return;

			if (delay > 0)
				_source.PlayDelayed(delay);
			else
				_source.Play();
			_started = true;
		}

		/// <summary>
		/// Called by AudioManager every frame.
		/// </summary>
		public void Update()
		{
			if (_finished)
				return;

			if (_started && !_source.loop && !_source.isPlaying)
				Finish();
		}

		public void Finish()
		{
			if (_finished)
				return;

			_finished = true;
			if (_source != null)
			{
				_source.Stop();
				UnityEngine.Object.Destroy(_source);
			}

			if (EventOnFinished != null)
				EventOnFinished(this);
		}
	}
}
