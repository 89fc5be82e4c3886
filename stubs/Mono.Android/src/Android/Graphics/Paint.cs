// Stand-in for Android.Graphics.Paint (Mono.Android): text is measured as a font of the text size would set it, full-width characters one em wide, others half.
namespace Android.Graphics
{
    public class Paint : Java.Lang.Object
    {
        public virtual float TextSize { get; set; } = 12f;

        public virtual float MeasureText(string text)
        {
            return text.Sum(c => c >= 0x1100 ? TextSize : TextSize * 0.55f);
        }
    }
}
