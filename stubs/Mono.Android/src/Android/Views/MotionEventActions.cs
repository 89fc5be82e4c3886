// Stand-in for Android.Views.MotionEventActions (Mono.Android).
namespace Android.Views
{
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1
    }
}
