// Stand-in for Android.OS.Parcel (Mono.Android): values written in order and read back in the same order.
namespace Android.OS
{
    public sealed class Parcel : Java.Lang.Object
    {
        readonly List<object?> values = new List<object?>();
        int position;

        internal Parcel()
        {
        }

        public void WriteDouble(double val)
        {
            values.Add(val);
        }

        public void WriteInt(int val)
        {
            values.Add(val);
        }

        public void WriteLong(long val)
        {
            values.Add(val);
        }

        public void WriteString(string? val)
        {
            values.Add(val);
        }

        /// <summary>
        /// Unboxing throws InvalidCastException if the value was stored by a different Write
        /// method; Android's Parcel reads raw bytes unchecked.
        /// </summary>
        public double ReadDouble()
        {
            return (double)values[position++]!;
        }

        public int ReadInt()
        {
            return (int)values[position++]!;
        }

        public long ReadLong()
        {
            return (long)values[position++]!;
        }

        public string? ReadString()
        {
            return (string?)values[position++];
        }
    }
}
