// Stand-in for the Unity engine: audio (AudioClip, AudioSource playing in simulated time, AudioListener)
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Seconds; a blank clip lasts one second.</summary>
		public float length { get; set; } = 1f;
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		float _volume = 1f, _delay;
		bool _playing, _paused;
		List<float> _oneShots = new List<float>(); // seconds left of each PlayOneShot
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float volume { get => _volume; set => _volume = Mathf.Clamp01(value); }
		/// <summary>Playback position of clip, in seconds.</summary>
		public float time { get; set; }
		public bool isPlaying => !_paused && (_playing || _oneShots.Count > 0);

		public void Play()
		{
			_paused = false;
			if (clip == null) { _playing = false; return; }
			_playing = true; _delay = 0; time = 0;
		}
		public void PlayDelayed(float delay) { Play(); _delay = delay; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { if (clip != null) _oneShots.Add(clip.length); }
		public void Stop() { _playing = _paused = false; time = 0; _oneShots.Clear(); }
		public void Pause() { _paused = true; }

		void OnDisable() { Stop(); }
		void Update()
		{
			if (_paused) return;
			float dt = Time.deltaTime;
			for (int i = _oneShots.Count - 1; i >= 0; i--) if ((_oneShots[i] -= dt) <= 0) _oneShots.RemoveAt(i);
			if (!_playing) return;
			if (_delay > 0) { _delay -= dt; if (_delay > 0) return; dt = -_delay; _delay = 0; }
			if (clip == null) { Stop(); return; }
			time += dt;
			if (time < clip.length) return;
			if (loop && clip.length > 0) time %= clip.length; else Stop();
		}
	}
}
