// Stand-in for Android.OS.VibrationEffect (Mono.Android).
namespace Android.OS
{
    public abstract class VibrationEffect : Java.Lang.Object
    {
        internal long[] Timings = Array.Empty<long>();
        internal int Repeat;

        /// <summary>
        /// There is no check of repeat against timings here; Android throws
        /// IllegalArgumentException when repeat is out of range.
        /// </summary>
        public static VibrationEffect CreateWaveform(long[] timings, int repeat)
        {
            return new Waveform { Timings = timings, Repeat = repeat };
        }

        sealed class Waveform : VibrationEffect
        {
        }
    }
}
