// Stand-in for Android.Text.SpannableStringBuilder (Mono.Android).
namespace Android.Text
{
    /// <summary>
    /// Holds fixed text; Android's builder can also append, insert and delete.
    /// </summary>
    public class SpannableStringBuilder : SpannableStringInternal, IEditable
    {
        public SpannableStringBuilder(string text) : base(text)
        {
        }
    }
}
