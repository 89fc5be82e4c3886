/*
 * Encrypts and decrypts with Rijndael, hashes strings to hex SHA-1, and makes random strings.
 * EncryptPasscode and DecryptFile derive key and IV from a password and the fixed salt with PBKDF2
 * at IterationCount rounds. Decrypt uses caller-supplied salt and IV text instead. For output to
 * decrypt, key and IV must be derived from the same password, salt, iteration count and call order
 * as when it was encrypted.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace BBTCore
{
    public class EncryptUtils
    {

        // Rfc2898DeriveBytesの反復回数
        public const int IterationCount = 1500;

        // ソルト値
        public const string SaltStr = "YOUR_SALT_AT_LEAST_8_BYTES";

        // ファイル暗号化パス
        public const string Rfc2898Pass = "YOUR_FILE_ENCRYPT_PASSWORD";

        // コンストラクタを呼び出せなくするためのprivate化
        private EncryptUtils()
        {

        }

        public static string GeneratePasswordForKeyAndVector()
        {
            // Returns a random 8.3-style name: eight characters, a dot and three characters, 12 in
            // all.
            return Path.GetRandomFileName();
        }

        public static string EncryptPasscode(string inputPasscode, string password)
        {

            using (RijndaelManaged rijndael = new RijndaelManaged())
            {
                //鍵導出オブジェクトを作成する
                using (Rfc2898DeriveBytes derivedKey = new Rfc2898DeriveBytes(
                    password, Encoding.UTF8.GetBytes(SaltStr)))
                {
                    //反復回数をセットする
                    derivedKey.IterationCount = IterationCount;

                    // 鍵とIVを導出する
                    rijndael.Key = derivedKey.GetBytes(rijndael.KeySize / 8);
                    // Key and IV come from one PBKDF2 stream. The default 256-bit key takes the
                    // first 32 bytes and the 128-bit block IV the next 16, so reordering these
                    // calls changes both.
                    rijndael.IV = derivedKey.GetBytes(rijndael.BlockSize / 8);

                    //入力データをバイト列に変換する（UTF-8）
                    byte[] encRawData = Encoding.UTF8.GetBytes(inputPasscode);
                    //暗号化オブジェクトを作成する

                    using (ICryptoTransform encryptor = rijndael.CreateEncryptor())
                    {
                        // Default CBC mode with PKCS7 padding rounds output up to the next 16
                        // bytes: a 6-byte passcode becomes 16 bytes, 24 Base64 characters. Salt
                        // and IV are fixed, so the same passcode and password give the same text
                        // each time.
                        return Convert.ToBase64String(encryptor.TransformFinalBlock(
                            encRawData, 0, encRawData.Length));
                    }
                }
            }
        }

        public static string EncryptBySHA1(string encryptedString)
        {
            //string型のデータをbyte配列型に変換する
            var dataBytes = Encoding.UTF8.GetBytes(encryptedString.ToCharArray());

            //ハッシュ化を実行する
            var sha1 = SHA1.Create();
            var hashBytes = sha1.ComputeHash(dataBytes);

            //instance of StringBuilder
            var returnStr = new StringBuilder();

            foreach (var hashByte in hashBytes)
            {
                // Two lowercase hex digits per byte turn the 20-byte SHA-1 digest into 40
                // characters.
                var str = hashByte.ToString("x2");
                returnStr.Append(str);
            }

            return returnStr.ToString();
        }

        public static byte[] DecryptFile(string encryptFilePath) {

            using (RijndaelManaged rijndael = new RijndaelManaged())
            {
                //鍵導出オブジェクトを作成する
                using (Rfc2898DeriveBytes derivedKey = new Rfc2898DeriveBytes(
                    Rfc2898Pass, Encoding.UTF8.GetBytes(SaltStr)))
                {
                    //反復回数をセットする
                    derivedKey.IterationCount = IterationCount;

                    // 鍵とIVを導出する
                    rijndael.Key = derivedKey.GetBytes(rijndael.KeySize / 8);
                    // Same order as EncryptPasscode: key first, then IV, from the fixed file
                    // password.
                    rijndael.IV = derivedKey.GetBytes(rijndael.BlockSize / 8);

                    //復号オブジェクトを作成する
                    using (FileStream readFile = new FileStream(encryptFilePath, FileMode.Open, FileAccess.Read))
                    {
                        using (ICryptoTransform decryptor = rijndael.CreateDecryptor())
                        {
                            using (CryptoStream readCs = new CryptoStream(readFile, decryptor, CryptoStreamMode.Read))
                            {
                                //暗号化されたデータを取得して解読する
                                var buffer = new byte[readFile.Length];
                                var totalRead = 0;
                                int readCount;
                                while (totalRead < buffer.Length
                                    && (readCount = readCs.Read(buffer, totalRead, buffer.Length - totalRead)) > 0)
                                {
                                    totalRead += readCount;
                                }

                                // Returns the whole buffer. Bytes after totalRead stay zero, so
                                // the caller gets the plaintext followed by up to 16 zero bytes.
                                return buffer;
                            }
                        }
                    }
                }
            }
        }

    public static string Decrypt(string encryptedText, string passwordHash, string saltKey, string VIKey)
    {
        byte[] encryptedBytes = Convert.FromBase64String(encryptedText);
        // Uses Rfc2898DeriveBytes' default of 1000 iterations, not IterationCount, and ASCII salt
        // bytes. Its keys therefore differ from the other methods' for the same inputs.
        byte[] key = new Rfc2898DeriveBytes(passwordHash,
                 Encoding.ASCII.GetBytes(saltKey)).GetBytes(256 / 8);
        // With PaddingMode.None the ciphertext length must be a multiple of 16 bytes and no
        // padding is removed. Trailing NUL characters are trimmed after decoding instead.
        var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.None };

        // The IV is the ASCII bytes of VIKey, which must be exactly 16 for the 128-bit block.
        var decryptor = symmetricKey.CreateDecryptor(key, Encoding.ASCII.GetBytes(VIKey));
        var memoryStream = new MemoryStream(encryptedBytes);
        var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
        var plainTextBytes = new byte[encryptedBytes.Length];
        var decryptedByteCount = 0;
        int readCount;
        while (decryptedByteCount < plainTextBytes.Length
            && (readCount = cryptoStream.Read(plainTextBytes, decryptedByteCount, plainTextBytes.Length - decryptedByteCount)) > 0)
        {
            decryptedByteCount += readCount;
        }
        memoryStream.Close();
        cryptoStream.Close();
        return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount).TrimEnd("\0".ToCharArray());
    }


 }
}
