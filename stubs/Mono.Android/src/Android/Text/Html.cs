// Stand-in for Android.Text.Html (Mono.Android): HTML read down to its text, line breaks kept.
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Text
{
    public static class Html
    {
        public static ISpanned FromHtml(string source)
        {
            return FromHtml(source, FromHtmlOptions.ModeLegacy);
        }

        /// <summary>
        /// Strips all markup and ignores flags, keeping no spans; Android turns tags such as links
        /// and bold into spans.
        /// </summary>
        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            string text = Regex.Replace(source, @"\s+", " ");
            text = Regex.Replace(text, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</(p|div|h\d)>", "\n\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", "");
            return new SpannableString(WebUtility.HtmlDecode(text).Trim(' '));
        }
    }
}
