// Stand-in for Android.Text.SpannableString (Mono.Android).
namespace Android.Text
{
    public class SpannableString : SpannableStringInternal
    {
        public SpannableString(string source) : base(source)
        {
        }
    }
}
