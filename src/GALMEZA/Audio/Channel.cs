namespace GALMEZA.Audio
{
	/// <summary>
	/// A named group of sounds; each sound plays at its own volume times masterVolume.
	/// </summary>
	public class Channel
	{
		public string name { get; private set; }
		public float masterVolume = 1f;

		public Channel(string name)
		{
			this.name = name;
		}
	}
}
