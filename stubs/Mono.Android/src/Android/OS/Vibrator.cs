// Stand-in for Android.OS.Vibrator (Mono.Android): keeps whether it is vibrating; there is no motor.
namespace Android.OS
{
    public class Vibrator : Java.Lang.Object
    {
        internal bool IsVibrating { get; private set; }

        internal Vibrator()
        {
        }

        public virtual void Vibrate(VibrationEffect vibe)
        {
            IsVibrating = true;
        }

        public virtual void Vibrate(long[] pattern, int repeat)
        {
            IsVibrating = true;
        }

        public virtual void Cancel()
        {
            IsVibrating = false;
        }
    }
}
