// Stand-in for Java.Lang.String (Mono.Android): a Java string as a character sequence.
namespace Java.Lang
{
    public sealed class String : Object, ICharSequence
    {
        readonly string text;

        public String(string text)
        {
            this.text = text;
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
