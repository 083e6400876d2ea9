/*
 * Pass-through encryption: both methods copy the input unchanged and return true.
 */
using UnityEngine;

namespace GALMEZA.Connect.Encryption
{
	public class NoEncryption : IEncryption, IPGConnect
	{
		public bool Encode(string input, out string output)
		{
			output = input;
			return true;
		}

		public bool Decode(string input, out string output)
		{
			output = input;
			return true;
		}
	}
}
