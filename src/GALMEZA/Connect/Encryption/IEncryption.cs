namespace GALMEZA.Connect.Encryption
{
	/// <summary>
	/// Encode runs on the pginputdata sent, Decode on the reply text; false means it failed.
	/// </summary>
	public interface IEncryption
	{
		bool Encode(string input, out string output);
		bool Decode(string input, out string output);
	}
}
