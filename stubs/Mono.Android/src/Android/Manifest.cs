// Stand-in for Android.Manifest (Mono.Android): permission names.
namespace Android
{
    public sealed class Manifest
    {
        /// <summary>
        /// Only two of Android's permission names are defined here.
        /// </summary>
        public static class Permission
        {
            public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
            public const string RecordAudio = "android.permission.RECORD_AUDIO";
        }
    }
}
