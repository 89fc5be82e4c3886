// Stand-in for Android.OS.VibratorManager (Mono.Android).
namespace Android.OS
{
    public class VibratorManager : Java.Lang.Object
    {
        internal VibratorManager(Vibrator vibrator)
        {
            DefaultVibrator = vibrator;
        }

        public virtual Vibrator DefaultVibrator { get; }
    }
}
