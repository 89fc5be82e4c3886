/*
 * Static helpers that check dates, graph days and temperature values, each giving true or false
 * with no side effects. The date checks compare against DateTime.Today and a window that reaches
 * back Const.halfAyear months. The temperature checks cover the numeric range from Const and the
 * text shape of user input.
 */
using System;
using System.Text.RegularExpressions;

namespace BBTCore
{
    /// <summary>
    /// チェック汎用メソッドクラス
    /// </summary>
    public class CheckUtils
    {
        /// <summary>
        /// CheckUtilsマネージャ
        /// </summary>
        private CheckUtils() { }

        /// <summary>
        /// 引数の日付は有効な日付かを検証するメソッドです
        /// 1.今日の日付よりも1日以上未来の場合
        /// 2.今日から半年以前の場合
        /// これら以外は有効な日付となります
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static bool IsValidDate(DateTime date)
        {
            // The comparisons include the time of day and are made against today's midnight. A
            // value later than 00:00 today counts as future and fails, while the past bound is
            // inclusive.
            DateTime today = DateTime.Today;

            // 1.今日の日付よりも1日以上未来の場合
            if (DateTime.Compare(today, date) >= 0)
            {
                // 2.今日から半年以前の場合
                DateTime sixMonthsAgo = today.AddMonths(-Const.halfAyear);

                if (DateTime.Compare(date, sixMonthsAgo) >= 0)
                {
                    // 上記以外ならtrue
                    return true;
                }
            }

            // 上記以外はfalse
            return false;
        }

        /// <summary>
        /// 引数の日付がグラフの表示範囲かを判定するメソッドです
        /// ●30-45日後
        /// ●半年前～今日
        ///   から入力値・住み分け外の日付の場合falseを返します
        /// </summary>
        /// <param name="currentDay"></param>
        /// <returns></returns>
        public static bool IsValidGraphDay(DateTime currentDay)
        {
            // 当日の取得
            DateTime today = DateTime.Today;

            // Todayから45日後までは表示可
            DateTime day45After = today.AddDays(45);
            // The upper bound is 45 days after today's midnight, inclusive. The lower bound is the
            // same half-year mark that IsValidDate uses, so this window is wider only toward the
            // future.
            if (DateTime.Compare(day45After, currentDay) >= 0)
            {
                // TodayからHalftHereまでは表示可
                DateTime sixMonthsAgo = today.AddMonths(-Const.halfAyear);
                if (DateTime.Compare(currentDay, sixMonthsAgo) >= 0)
                {                    
                    return true;
                }
            }

            // どの日にち群にも属さない日付はfalse
            return false;
        }

        /// <summary>
        /// 引数の体温値をbbt時刺激法も含めた妥当性チェックを行うメソッドです
        /// </summary>
        /// <param name="temperature"></param>
        /// <returns></returns>
        public static bool IsValidTemperature(Decimal temperature)
        {
            // Both bounds from Const are inclusive, so a value equal to either limit passes.
            if((Const.minTemperature <= temperature) && (temperature <= Const.maxTemperature))
            {
                return true;
            }
            return false;
		}

		public static bool IsValidTemperatureStyle(string temperatureString)
		{
            // An empty string returns false and a null string throws here. Otherwise the pattern
            // needs a first digit of 3 or 4, any second digit, an optional dot and up to two more
            // digits: "36.52", "365" and "36." pass, while "29.5" and "36.521" fail.
            if (temperatureString.Length > 0)
            {
   
            // 正規表現によるチェック

                if(Regex.Match(temperatureString, @"^[34][0-9]\.?[0-9]?[0-9]?$").Success)
                {
                    return true;
                }
            }
            return false;
		}
    }
}
