// Stand-in for the Unity engine: audio (AudioClip, AudioSource playing in simulated time, AudioListener)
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
		bool _playing;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get => _volume; set => _volume = Mathf.Clamp01(value); }
		/// <summary>Playback position of clip, in seconds.</summary>
		public float time { get; set; }
		public bool isPlaying => _playing;

		public void Play()
		{
			if (clip == null) { _playing = false; return; }
			_playing = true; _delay = 0; time = 0;
		}
		public void PlayDelayed(float delay) { Play(); _delay = delay; }
		public void Stop() { _playing = false; time = 0; }

		void OnDisable() { Stop(); }
		void Update()
		{
			float dt = Time.deltaTime;
			if (!_playing) return;
			if (_delay > 0) { _delay -= dt; if (_delay > 0) return; dt = -_delay; _delay = 0; }
			if (clip == null) { Stop(); return; }
			time += dt;
			if (time < clip.length) return;
			if (loop && clip.length > 0) time %= clip.length; else Stop();
		}
	}
}
