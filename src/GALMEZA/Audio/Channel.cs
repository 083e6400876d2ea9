namespace GALMEZA.Audio
{
	/// <summary>
	/// A named group of sounds; each sound plays at its own volume times masterVolume, and a new
	/// masterVolume reaches the sounds of the channel at once.
	/// </summary>
	public class Channel
	{
		public string name { get; private set; }
		float _masterVolume = 1f;

		public Channel(string name)
		{
			this.name = name;
		}

		public float masterVolume
		{
			get { return _masterVolume; }
			set
			{
				_masterVolume = value;
				foreach (Sound sound in AudioManager.Instance.GetSoundsFromChannel(name))
					sound.ApplyVolume();
			}
		}
	}
}
