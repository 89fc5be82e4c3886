// Stand-in for Com.Android.Installreferrer.Api.IInstallReferrerStateListener (Xamarin.Android.InstallReferrer).
using Android.Runtime;

namespace Com.Android.Installreferrer.Api
{
    public interface IInstallReferrerStateListener : IJavaObject
    {
        void OnInstallReferrerServiceDisconnected();

        void OnInstallReferrerSetupFinished(int responseCode);
    }
}
