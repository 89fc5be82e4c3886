/*
 * Keeps the passcode only in encrypted form. GetNewEncryptPasscode creates and saves a new key,
 * then returns the passcode encrypted with it. IsCorrectPasscode encrypts the input with the saved
 * key and compares the result to the saved encrypted passcode.
 */
using Android.Content;
using BBTCore;

namespace BBT.Droid
{
    public class PasscodeManager
    {
        private PasscodeManager()
        {
        }

        /// <summary>
        /// 新しいキーを生成して保存し、そのキーでパスコードを暗号化する
        /// </summary>
        public static string GetNewEncryptPasscode(Context context, string newPasscode)
        {
            var passwordKey = EncryptUtils.GeneratePasswordForKeyAndVector();
            // This overwrites the old key, so a previously saved encrypted passcode stops
            // matching.
            SharedPreferencesManager.SavePasswordKey(context, passwordKey);
            var encryptPasscode = EncryptUtils.EncryptPasscode(newPasscode, passwordKey);
            return encryptPasscode;
        }

        public static bool IsCorrectPasscode(Context context, string inputPasscode)
        {
            inputPasscode = EncryptUtils.EncryptPasscode(inputPasscode, SharedPreferencesManager.GetPasswordKey(context));
            return inputPasscode == SharedPreferencesManager.GetEncryptedPasscode(context);
        }
    }
}
