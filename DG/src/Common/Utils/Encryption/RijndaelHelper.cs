/*
 * Encrypts and decrypts text with Rijndael, using a key and IV derived once in the constructor
 * from the SHA-384 hash of a key phrase, so two instances built from the same phrase read each
 * other's output. Encrypt turns UTF-8 text into Base64 cipher text and Decrypt reverses it. Both
 * return an empty string for null, empty or whitespace-only input.
 */
using System;

namespace DG.Common.Utils.Encryption
{
    /// <summary>
    /// Rijndael (AES block size) text encryption with a key and IV taken from the SHA-384 hash of a
    /// key phrase; cipher text is Base64.
    /// </summary>
    public class RijndaelHelper
    {
        /// <summary>
        /// 24 bytes, so the cipher runs with a 192-bit key; the default 128-bit block of
        /// RijndaelManaged matches the 16-byte IV.
        /// </summary>
        private byte[] _key;
        private byte[] _iv;

        public RijndaelHelper(string keyPhrase)
        {
            //Setup keys - has to be byte[]
            _key = new byte[24];
            _iv = new byte[16];

            // Convert key and IV to byte stream
            byte[] keyBytes = System.Text.Encoding.ASCII.GetBytes(keyPhrase);

            // Use SHA to reduce key and IV to max allowable size
            var sha = new System.Security.Cryptography.SHA384Managed();

            // The 48-byte hash is split: bytes 0 to 23 become the key, bytes 24 to 39 the IV, and
            // bytes 40 to 47 are not used.
            sha.ComputeHash(keyBytes);
            for (int i = 0; i < 24; i++) _key[i] = sha.Hash[i];
            for (int i = 24; i < (24 + 16); i++) _iv[i - 24] = sha.Hash[i];
        }

        public string Encrypt(string plainText)
        {
            if (String.IsNullOrWhiteSpace(plainText))
            {
                return "";
            }
            using (var ms = new System.IO.MemoryStream())
            {
                using (var rm = new System.Security.Cryptography.RijndaelManaged())
                {
                    using (var ict = rm.CreateEncryptor(_key, _iv))
                    {
                        using (var cs = new System.Security.Cryptography.CryptoStream(ms, ict, System.Security.Cryptography.CryptoStreamMode.Write))
                        {
                            byte[] src = System.Text.Encoding.UTF8.GetBytes(plainText);
                            cs.Write(src, 0, src.Length);
                            // FlushFinalBlock writes the padded last block, and ms.ToArray is read
                            // only after it; read earlier, the output would lack that block.
                            cs.FlushFinalBlock();
                            return System.Convert.ToBase64String(ms.ToArray());
                        }
                    }
                }
            }
        }

        public string Decrypt(string cryptText)
        {
            if (String.IsNullOrWhiteSpace(cryptText))
            {
                return "";
            }
            byte[] src = System.Convert.FromBase64String(cryptText);
            using (var ms = new System.IO.MemoryStream(src))
            {
                using (var rm = new System.Security.Cryptography.RijndaelManaged())
                {
                    using (var idt = rm.CreateDecryptor(_key, _iv))
                    {
                        using (var cs = new System.Security.Cryptography.CryptoStream(ms, idt, System.Security.Cryptography.CryptoStreamMode.Read))
                        {
                            // Decrypted text is never longer than its cipher text, so this buffer
                            // is large enough. The decryptor strips the padding, and the unused
                            // tail stays as zero bytes, which TrimEnd removes.
                            byte[] bytes = new byte[src.Length];
                            cs.Read(bytes, 0, bytes.Length);
                            return System.Text.Encoding.UTF8.GetString(bytes).TrimEnd((Char)0);
                        }
                    }
                }
            }
        }
    }
}
