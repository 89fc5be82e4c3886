/*
 * Converts between date strings and DateTime values, formats dates for display in fixed cultures,
 * converts dates to Unix milliseconds and compares dates. Parsing failures yield NullDate instead
 * of exceptions. IsPassOneDay builds on DateFromString, so it inherits that fallback.
 */
using System;
using System.Globalization;

namespace BBTCore
{
    public static class DateUtils
    {
        /// <summary>
        /// The default DateTime, equal to DateTime.MinValue with Unspecified kind. It is returned
        /// for blank or unparsable input.
        /// </summary>
        public static readonly DateTime NullDate = new DateTime();

        // 文字列から「日付」にする
        public static DateTime DateFromString(string dateString)
        {
            if (string.IsNullOrWhiteSpace(dateString))
                return NullDate;

            var returnDate = NullDate;

            try
            {
                // Parses with the current culture, so the same text can read differently under
                // different regional settings.
                returnDate = DateTime.Parse(dateString);
            }
            catch (FormatException)
            {
                return NullDate;
            }
            catch (ArgumentException)
            {
                return NullDate;
            }

            return returnDate;
        }

        // 「日付」から文字列にする
        public static string StringFromDate(DateTime day)
        {
            // In a custom format '/' stands for the culture's date separator. ja-JP fixes it to
            // '/', so output stays yyyy/MM/dd on any device.
            return day.ToString("yyyy/MM/dd", new CultureInfo("ja-JP"));
        }

        public static DateTime GetToday()
        {
            return DateTime.Today;
        }

        /// <summary>
        /// 日付文字列月表記作成(MM/dd)
        /// </summary>
        /// <param name="day"></param>
        /// <returns></returns>
        public static string StringMMDDFromDate(DateTime day)
        {
            return day.ToString("MM/dd", new CultureInfo("ja-JP"));
        }

        // 「日付」から文字列(日本表記)にする
        public static string StringFromDateJapanFormat(DateTime day)
        {
            return day.ToString("yyyy年MM月dd日");
        }

        // 「日付」から文字列(日本表記)にする
        public static string StringFromDateJapanMMDDFormat(DateTime day)
        {
            return day.ToString("MM月dd日");
        }

        // ~~~~ 「日付」から文字列(曜日表記)にする ~~~~
        public static string StringWeekDayFromDate(DateTime day)
        {
            // en-US makes the day name an English three-letter abbreviation such as Mon, whatever
            // the device language. This method wraps it as (Mon).
            var ci = new CultureInfo("en-US");
            var weekString = day.ToString("ddd", ci);
            return "(" + weekString + ")";
        }
        public static string StringWeekDayFromDateNoParenthese(DateTime day)
        {
            var ci = new CultureInfo("en-US");
            var weekString = day.ToString("ddd", ci);
            return weekString;
        }

        public static string getDayOfWeek(DateTime targetDay)
        {
            // Gives month/day, one space, then the English abbreviation, in the shape MM/dd Mon.
            return StringMMDDFromDate(targetDay) + " " + StringWeekDayFromDateNoParenthese(targetDay);
        }

        /// <summary>
        /// 指定したDateTime型の値から ミリ秒単位でのUNIXTIMEに変換する。
        /// </summary>
        /// <param name="plotDay"></param>
        /// <returns></returns>
        public static long GetTimeMilisecondsFrom1970(DateTime plotDay)
        {
            var offset = ToOffset(plotDay);

            return offset.ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// Clamps to DateTimeOffset's range because the implicit DateTime-to-DateTimeOffset
        /// conversion throws when the UTC equivalent falls outside it. NullDate therefore maps to
        /// DateTimeOffset.MinValue and a very negative millisecond count.
        /// </summary>
        private static DateTimeOffset ToOffset(DateTime dateTime)
        {
            if (dateTime.ToUniversalTime() <= DateTimeOffset.MinValue.UtcDateTime)
            {
                return DateTimeOffset.MinValue;
            }

            if (dateTime.ToUniversalTime() >= DateTimeOffset.MaxValue.UtcDateTime)
            {
                return DateTimeOffset.MaxValue;
            }

            // The implicit conversion gives Utc values offset zero. Local and Unspecified values
            // take the local time zone offset.
            return dateTime;
        }

        /// <summary>
        /// 引数の2つの日付の年月が一致しているかを判断する。
        /// </summary>
        /// <param name="standardDay"></param>
        /// <param name="compareDate"></param>
        /// <returns></returns>
        public static bool IsSameYearAndSameMonthDate(DateTime standardDay, DateTime compareDate)
        {
            return standardDay.Year == compareDate.Year && standardDay.Month == compareDate.Month;
        }

        /// <summary>
        /// 前日以前に登録されたデータかを判断する。
        /// </summary>
        /// <param name="compareDate"></param>
        /// <returns></returns>
        public static bool IsPassOneDay(string compareDate)
        {
            // A blank or unparsable string becomes NullDate, whose next day is long past, so the
            // method returns true for it.
            DateTime parseConpareDate = DateFromString(compareDate);
            parseConpareDate = parseConpareDate.Date;
            DateTime addCompareDate = parseConpareDate.AddDays(1);
            // Only the date part of now is compared. A record dated yesterday at any hour counts
            // as passed; one dated today does not.
            DateTime today = DateTime.Now;

            return addCompareDate <= today.Date;
        }
    }
}
