/*
 * Encrypts and decrypts strings with a passphrase. Both directions get their key from CreateAes,
 * and the encrypted text carries its IV in front, so AesDecrypt needs only the same passphrase and
 * the text that AesEncrypt produced.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace LanriNor.Mobile.Shared.Infrastructure
{
    /// <summary>
    /// AES-256-CBC over settings values. The key is the SHA-256 of the caller's passphrase; the
    /// cipher text is Base64 of the random IV followed by the encrypted UTF-8 bytes.
    /// </summary>
    public static class AesCryptography
    {
        public static string AesEncrypt(string key, string plainText)
        {
            using (var aes = CreateAes(key))
            {
                // A fresh IV on every call means that encrypting the same text twice gives
                // different output.
                aes.GenerateIV();
                using (var output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    // The CryptoStream has to be disposed before output is read, because disposing
                    // it writes the final padded block. ToArray still works on the MemoryStream
                    // after it is closed.
                    using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        var bytes = Encoding.UTF8.GetBytes(plainText);
                        crypto.Write(bytes, 0, bytes.Length);
                    }
                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        public static string AesDecrypt(string key, string cipherText)
        {
            var data = Convert.FromBase64String(cipherText);
            using (var aes = CreateAes(key))
            {
                // AES has a 128-bit block, so the first 16 bytes are the IV and the rest is cipher
                // text.
                var iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    var plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        /// <summary>
        /// The caller owns the returned Aes and disposes it.
        /// </summary>
        private static Aes CreateAes(string key)
        {
            var aes = Aes.Create();
            using (var sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            return aes;
        }
    }
}
