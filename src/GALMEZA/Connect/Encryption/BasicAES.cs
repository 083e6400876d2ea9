/*
 * Wraps SimpleAES as an IEncryption. Encode turns the ciphertext into lowercase hex with no
 * separators, and Decode parses that hex back to bytes before decrypting. Either method reports
 * failure by returning false with an empty output instead of throwing.
 */
using UnityEngine;

namespace GALMEZA.Connect.Encryption
{
	public class BasicAES : IEncryption, IPGConnect
	{
		public bool Encode(string input, out string output)
		{
			try
			{
				SimpleAES simpleAES = new SimpleAES();
				byte[] encrypted = simpleAES.Encrypt(input);

				// convert encrypted to string (fake base64)
				output = System.BitConverter.ToString(encrypted).Replace("-", string.Empty).ToLower();
			}
			catch
			{
				output = string.Empty;
				return false;
			}

			return true;
		}

		public bool Decode(string input, out string output)
		{
			try
			{
				SimpleAES simpleAES = new SimpleAES();
				byte[] toBytes = SimpleAES.HexStringToByteArray (input);
				output = simpleAES.Decrypt (toBytes);
			}
			catch
			{
				output = string.Empty;
				return false;
			}

			return true;
		}
	}
}
