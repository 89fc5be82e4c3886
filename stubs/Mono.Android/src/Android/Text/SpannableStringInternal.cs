// Stand-in for android.text.SpannableStringInternal (Mono.Android): text with the spans set on ranges of it.
namespace Android.Text
{
    public abstract class SpannableStringInternal : Java.Lang.Object, ISpanned
    {
        readonly string text;

        internal readonly List<(Java.Lang.Object What, int Start, int End)> Spans = new List<(Java.Lang.Object, int, int)>();

        internal SpannableStringInternal(string text)
        {
            this.text = text;
        }

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            if (start < 0 || end > text.Length || start > end)
            {
                throw new IndexOutOfRangeException("setSpan (" + start + " ... " + end + ") ends beyond length " + text.Length);
            }
            // Setting a span that is already set adds a second entry; Android moves the existing
            // span to the new range.
            Spans.Add((what, start, end));
        }

        public int Length()
        {
            return text.Length;
        }

        public override string ToString()
        {
            return text;
        }
    }
}
