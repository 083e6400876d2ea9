using System;
using System.Security.Cryptography;
using System.Text;

namespace GALMEZA.Connect.Encryption
{
	/// <summary>
	/// AES-256 in CBC mode with PKCS7 padding, using the app's fixed key and IV. Text is UTF-8.
	/// </summary>
	public class SimpleAES
	{
		static readonly byte[] kKey = Encoding.ASCII.GetBytes("pg-connect-aes-key-0123456789abc");
		static readonly byte[] kIV = Encoding.ASCII.GetBytes("pg-connect-iv-01");

		public byte[] Encrypt(string text)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = kKey;
				aes.IV = kIV;
				byte[] bytes = Encoding.UTF8.GetBytes(text);
				return aes.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length);
			}
		}

		public string Decrypt(byte[] encrypted)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = kKey;
				aes.IV = kIV;
				return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(encrypted, 0, encrypted.Length));
			}
		}

		/// <summary>
		/// "0a1f" gives { 0x0a, 0x1f }; either letter case is read.
		/// </summary>
		public static byte[] HexStringToByteArray(string hex)
		{
			return Convert.FromHexString(hex);
		}
	}
}
