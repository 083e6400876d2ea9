namespace GALMEZA.Connect
{
	/// <summary>
	/// Marks the pluggable parts of the connect pipeline (result factories, encrypters, validators).
	/// </summary>
	public interface IPGConnect
	{
	}
}
