/*
 * Encrypts and decrypts strings with AES, using a key and an IV that are given as text when the
 * object is built, and carries the ciphertext as Base64. Each call builds a fresh provider from
 * the stored strings. Encrypting and decrypting therefore agree only when both use the same key
 * and IV strings.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace BBTCore
{
    public class AES256EncryptUtil
    {
        private string AesKey { get; set; }

        private string AesIv { get; set; }

        public AES256EncryptUtil(string aesKey, string aesIv)
        {
            AesKey = aesKey;
            AesIv = aesIv;
        }

        public string AES256Encrypt(string str)
        {
            // The key and IV are the UTF-8 bytes of the stored strings. They must come to 16, 24
            // or 32 bytes and to 16 bytes, or the setters throw. For example, 32 ASCII characters
            // give a 256-bit key.
            var aesCSP = new AesCryptoServiceProvider
            {
                KeySize = 256,
                IV = Encoding.UTF8.GetBytes(this.AesIv),
                Key = Encoding.UTF8.GetBytes(this.AesKey)
            };

            byte[] strBytes = Encoding.UTF8.GetBytes(str);

            using (ICryptoTransform encryptor = aesCSP.CreateEncryptor())
            {
                // With the default CBC mode and PKCS7 padding, the output grows to the next
                // multiple of 16 bytes: a 3-byte input gives 16 bytes, which is 24 Base64
                // characters.
                byte[] encBytes = encryptor.TransformFinalBlock(strBytes, 0, strBytes.Length);
                return Convert.ToBase64String(encBytes);
            }
        }

        public string AES256Decrypt(string str)
        {

            var aesCSP = new AesCryptoServiceProvider
            {
                KeySize = 256,
                IV = Encoding.UTF8.GetBytes(this.AesIv),
                Key = Encoding.UTF8.GetBytes(this.AesKey)
            };

            // Input that is not Base64 throws FormatException here. A wrong key or IV usually
            // shows up as a CryptographicException from TransformFinalBlock.
            byte[] encBytes = Convert.FromBase64String(str);

            using (ICryptoTransform decryptor = aesCSP.CreateDecryptor())
            {
                byte[] strBytes = decryptor.TransformFinalBlock(encBytes, 0, encBytes.Length);
                return Encoding.UTF8.GetString(strBytes);
            }
        }
    }

}
