// Stand-in for Microsoft.Maui.ApplicationModel.Platform (Microsoft.Maui.Essentials, Android): the host tracks the activities itself, so Init has nothing to set up.
using Android.App;
using Android.OS;

namespace Microsoft.Maui.ApplicationModel
{
    public static class Platform
    {
        public static void Init(Activity activity, Bundle? bundle)
        {
        }
    }
}
