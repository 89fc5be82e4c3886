// Stand-in for Android.Views.MotionEvent (Mono.Android): a touch the host makes for a tap.
namespace Android.Views
{
    public sealed class MotionEvent : Java.Lang.Object
    {
        internal MotionEvent(MotionEventActions action)
        {
            Action = action;
        }

        public MotionEventActions Action { get; }
    }
}
