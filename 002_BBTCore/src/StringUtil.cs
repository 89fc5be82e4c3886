/*
 * Two string helpers: one converts full-width digits to ASCII digits, and one compares dotted
 * versions to report whether a server-given version is newer than the installed one.
 */
using System.Collections.Generic;
using System.Text;

namespace BBTCore
{
    public class StringUtil
    {

        // 半角に当てはめる辞書
        private static readonly Dictionary<char, string> FullSizeNumberMap = new Dictionary<char, string>
        {
            {'０', "0"},
            {'１', "1"},
            {'２', "2"},
            {'３', "3"},
            {'４', "4"},
            {'５', "5"},
            {'６', "6"},
            {'７', "7"},
            {'８', "8"},
            {'９', "9"},
        };

        public static string ConvertToHalfSizeNumber(string text)
        {
            var returnedText = new StringBuilder();
            var source_chars = text;
            // Null text throws at Length.
            for (var i = 0; i < source_chars.Length; i++)
            {
                var c = source_chars[i];
                var converted = "";

                // Only the ten full-width digits are mapped. Other characters, including a
                // full-width period, pass through, so "３６．５" becomes "36．5".
                if (FullSizeNumberMap.TryGetValue(c, out converted))
                {
                    returnedText.Append(converted);
                }
                else
                {
                    returnedText.Append(c);
                }
            }

            return returnedText.ToString();
        }

        /// <summary>
        /// バージョンアップが必要なデータかを判定する。
        /// </summary>
        /// <param name="baseVersionName">現在アプリが入っているバージョン名</param>
        /// <param name="willCompareVersionName">登録パラメータで戻ってきたバージョンアップのバージョン名</param>
        /// <returns></returns>
        public static bool CompareAppVersion(string baseVersionName, string willCompareVersionName)
        {
            // アプリバージョン取得 例：3.16.0
            var splitBaseAppVersion = baseVersionName.Split(".");

            // サーバへ保存されているバージョン 例：3.16.0
            var splitWillCompareAppVersion = willCompareVersionName.Split(".");

            // Only the shared number of parts is compared, so "3.16" against "3.16.1" stops after
            // two equal parts and returns false.
            var count = System.Math.Min(splitWillCompareAppVersion.Length, splitBaseAppVersion.Length);

            // アプリのバージョンアップが必要なバージョンかを判定する。
            // アップデートがあった場合はtrue
            for (var i = 0; i < count; i++)
            {
                // アプリが持っているバージョンの方が低い場合
                if (int.Parse(splitWillCompareAppVersion[i]) > int.Parse(splitBaseAppVersion[i]))
                {
                    // Parts compare as integers: 3.10 against 3.9 finds 10 > 9 and returns true.
                    // Leading zeros such as 006 parse as 6, and a non-numeric part throws
                    // FormatException.
                    return true;
                }
                // アプリが持っているバージョンの方が高い場合
                if (int.Parse(splitWillCompareAppVersion[i]) < int.Parse(splitBaseAppVersion[i]))
                {
                    return false;
                }
            }
            // アプリが持っているバージョンの方が低くない場合
            return false;
        }
    }
}
