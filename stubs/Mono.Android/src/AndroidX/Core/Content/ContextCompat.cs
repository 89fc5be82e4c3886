// Stand-in for AndroidX.Core.Content.ContextCompat (Xamarin.AndroidX.Core).
using Android.Content;
using Android.Content.PM;
using Android.Host;

namespace AndroidX.Core.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static Permission CheckSelfPermission(Context context, string permission)
        {
            // The context is ignored here; AndroidX asks that context whether the permission is
            // granted.
            return AndroidHost.Current.GrantedPermissions.Contains(permission) ? Permission.Granted : Permission.Denied;
        }
    }
}
