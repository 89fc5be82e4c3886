// Stand-in for AndroidX.Core.App.ActivityCompat (Xamarin.AndroidX.Core): runtime permissions through the host.
using Android.App;
using Android.Content.PM;
using Android.Runtime;

namespace AndroidX.Core.App
{
    public class ActivityCompat : Java.Lang.Object
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            activity.RequestPermissions(permissions, requestCode);
        }

        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission)
        {
            return activity.ShouldShowRequestPermissionRationale(permission);
        }

        public interface IOnRequestPermissionsResultCallback : IJavaObject
        {
            void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults);
        }
    }
}
