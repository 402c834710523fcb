/*
 * Reversibly encrypts short strings with Rijndael and Base64, using a key and IV that are fixed
 * for the process and derived from a hash of a constant phrase. Both are derived the same way on
 * every run. So the same plaintext always gives the same text, and text written by one run can be
 * decrypted by another. Encrypt and Decrypt are inverses, and empty input maps to an empty string
 * both ways.
 */
namespace ESNConfigurator
{
	using System;
	using System.IO;
	using System.Security.Cryptography;
	using System.Text;

	public static class EncryptionHelper
	{
		private const String Phrase = "ENCRYPTION_PASSPHRASE";
		private static Byte[] key;

		private static Byte[] iv;

		/// <summary>
		/// SHA-384 yields 48 bytes: bytes 0 to 23 become a 192-bit key and bytes 24 to 39 the
		/// 16-byte IV matching Rijndael's default 128-bit block, leaving the last 8 unused.
		/// </summary>
		static EncryptionHelper()
		{
			key = new Byte[24];
			iv = new Byte[16];
			Byte[] baseBytes = Encoding.ASCII.GetBytes(Phrase);
			SHA384Managed sha384 = new SHA384Managed();
			sha384.ComputeHash(baseBytes);
			var finalHash = sha384.Hash;

			for (int i = 0; i < 24; ++i)
			{
				key[i] = finalHash[i];
			}
			for (int i = 24; i < 40; ++i)
			{
				iv[i - 24] = finalHash[i];
			}
		}

		public static String Encrypt(String unencrypted)
		{
			String ret;
			RijndaelManaged rijndaelManaged = null;
			ICryptoTransform cryptoTransform = null;
			MemoryStream msEncrypt = new MemoryStream();
			try
			{
				// A null argument throws here; the finally block still closes the memory stream.
				if (unencrypted.Length <= 0)
				{
					return "";
				}

				rijndaelManaged = new RijndaelManaged { Key = key, IV = iv };
				cryptoTransform = rijndaelManaged.CreateEncryptor();
				CryptoStream csEncrypt = new CryptoStream(msEncrypt, cryptoTransform, CryptoStreamMode.Write);
				Byte[] baseBytes = Encoding.UTF8.GetBytes(unencrypted);
				csEncrypt.Write(baseBytes, 0, baseBytes.Length);
				// FlushFinalBlock writes the padded last block, so the output is the input rounded
				// up to a multiple of 16 bytes, a full extra block when already aligned; e.g. 5
				// UTF-8 bytes give 16 bytes, which is 24 Base64 characters.
				csEncrypt.FlushFinalBlock();
				ret = Convert.ToBase64String(msEncrypt.ToArray());
			}
			finally
			{
				if (rijndaelManaged != null)
					rijndaelManaged.Clear();

				if (cryptoTransform != null)
					cryptoTransform.Dispose();

				if (msEncrypt != null)
					msEncrypt.Close();
			}
			return ret;
		}

		public static String Decrypt(String encrypted)
		{
			String ret;
			CryptoStream csDecrypt = null;
			RijndaelManaged rijndaelManaged = null;
			ICryptoTransform cryptoTransform = null;

			try
			{
				if (encrypted.Length <= 0)
				{
					return "";
				}

				rijndaelManaged = new RijndaelManaged { Key = key, IV = iv };
				cryptoTransform = rijndaelManaged.CreateDecryptor();
				Byte[] baseBytes = Convert.FromBase64String(encrypted);

				csDecrypt = new CryptoStream(new MemoryStream(baseBytes), cryptoTransform, CryptoStreamMode.Read);
				// The ciphertext is at least as long as the plaintext, so this buffer can hold the
				// result; bytes left unfilled stay zero and are trimmed below.
				Byte[] rawBytes = new Byte[baseBytes.Length];
				csDecrypt.Read(rawBytes, 0, rawBytes.Length);


				ret = Encoding.UTF8.GetString(rawBytes).TrimEnd('\0');
			}
			finally
			{

				if (rijndaelManaged != null)
					rijndaelManaged.Clear();

				if (cryptoTransform != null)
					cryptoTransform.Dispose();

				if (csDecrypt != null)
					csDecrypt.Close();
			}
			return ret;
		}
	}
}
