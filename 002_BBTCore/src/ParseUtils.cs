/*
 * Parses and formats decimals under ja-JP culture, so '.' is the decimal separator whatever the
 * device settings.
 */
using System.Globalization;

namespace BBTCore
{
    public static class ParseUtils
    {
        public static decimal DecimalParse(string str)
        {
            return decimal.Parse(str, new CultureInfo("ja-JP"));
        }

        public static decimal DecimalParseIncludeNullParam(string str)
        {
            try
            {
                // A FormatException or null input gives 0.00, so "abc" and "0" read the same. An
                // OverflowException still propagates.
                return decimal.Parse(str, new CultureInfo("ja-JP"));
            }
            catch (System.FormatException)
            {
                return 0.00m;
            }
            catch (System.ArgumentNullException)
            {
                return 0.00m;
            }
        }

        public static string ToString(decimal dec, string format = null)
        {
            if (format != null)
            {
                // For example 36.5m with format "0.00" gives "36.50".
                return dec.ToString(format, new CultureInfo("ja-JP"));
            }
            return dec.ToString(new CultureInfo("ja-JP"));
        }
    }
}
