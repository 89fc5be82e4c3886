/*
 * Looks up a string resource by name at run time. GetIdentifier returns 0 when no such string
 * exists, and the method then returns null instead of throwing.
 */
using Android.Content;
using Android.Util;
using Java.IO;
using Java.Lang;

namespace BBT.Droid
{
    public class Settings
    {
        private const string Configuration = "";

        private Settings()
        {
        }

        /// <summary>
        /// xml内の設定値をStringで取得
        /// </summary>
        public static string GetStringConfiguration(Context context, string stringName)
        {
            var id = context.Resources.GetIdentifier(stringName ?? "", "string", context.PackageName);
            if (id == 0)
            {
                return null;
            }
            return context.GetString(id);
        }
    }
}
