// Stands in for the activity record states of Android's activity manager.
namespace Android.Host
{
    internal enum ActivityState
    {
        Initializing,
        Created,
        Started,
        Resumed,
        Paused,
        Stopped,
        Destroyed
    }
}
