// Stand-in for Android.App.NotificationImportance (Mono.Android).
namespace Android.App
{
    public enum NotificationImportance
    {
        Default = 3
    }
}
