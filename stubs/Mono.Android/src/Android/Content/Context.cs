// Stand-in for Android.Content.Context (Mono.Android): the app's view of the host (resources, services, preferences, starting screens).
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Runtime;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm";
        public const string ClipboardService = "clipboard";
        public const string ConnectivityService = "connectivity";
        public const string NotificationService = "notification";
        public const string VibratorService = "vibrator";
        public const string VibratorManagerService = "vibrator_manager";

        internal int ThemeId;

        protected Context()
        {
        }

        protected Context(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual Context ApplicationContext => AndroidHost.Current.Application;

        public virtual Resources Resources => AndroidHost.Current.Resources;

        public virtual string PackageName => AndroidHost.Current.PackageName;

        public virtual PackageManager PackageManager => AndroidHost.Current.PackageManager;

        public virtual ApplicationInfo ApplicationInfo => AndroidHost.Current.ApplicationInfo;

        public virtual ContentResolver ContentResolver => AndroidHost.Current.ContentResolver;

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public string GetString(int resId, params Java.Lang.Object[] formatArgs)
        {
            return Resources.GetString(resId, formatArgs);
        }

        public Drawable? GetDrawable(int id)
        {
            return Resources.GetDrawable(id);
        }

        public virtual Java.Lang.Object? GetSystemService(string name)
        {
            return AndroidHost.Current.GetSystemService(name);
        }

        public virtual void SetTheme(int resid)
        {
            ThemeId = resid;
        }

        public virtual void StartActivity(Intent intent)
        {
            AndroidHost.Current.Stack.Start(this, intent, -1);
        }

        public void StartActivity(Type type)
        {
            StartActivity(new Intent(this, type));
        }
    }
}
