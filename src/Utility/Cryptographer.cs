/*
 * Encrypts and decrypts UTF-8 text with AES, using a Base64 key and IV that the caller supplies
 * and that are decoded on each call. Each method builds a fresh Aes instance through Create and
 * disposes of it afterwards.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace com.honeywell.usp.Fog.CommonLibrary.Utility
{
    /// <summary>
    /// AES with a Base64 key and IV; the cipher text is Base64. A bad value or a wrong key throws.
    /// </summary>
    public static class Cryptographer
    {
        public static string Encrypt(string plainText, string key, string iv)
        {
            using (var aes = Create(key, iv))
            using (var encryptor = aes.CreateEncryptor())
            {
                var plain = Encoding.UTF8.GetBytes(plainText);
                // With the default CBC mode and PKCS7 padding, 5 plain bytes become one 16-byte
                // block, which encodes as 24 Base64 characters.
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public static string Decrypt(string cipherText, string key, string iv)
        {
            using (var aes = Create(key, iv))
            using (var decryptor = aes.CreateDecryptor())
            {
                var cipher = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        static Aes Create(string key, string iv)
        {
            var aes = Aes.Create();
            // The decoded key must be 16, 24 or 32 bytes and the IV 16 bytes, or the setter
            // throws.
            aes.Key = Convert.FromBase64String(key);
            aes.IV = Convert.FromBase64String(iv);
            return aes;
        }
    }
}
