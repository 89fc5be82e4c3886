// Stand-in for Com.Android.Installreferrer.Api.InstallReferrerClient (Xamarin.Android.InstallReferrer): the store's referrer is BBT_INSTALL_REFERRER, else that of an install with none.
using Android.Content;
using Android.OS;

namespace Com.Android.Installreferrer.Api
{
    public class InstallReferrerClient : Java.Lang.Object
    {
        ReferrerDetails? details;

        InstallReferrerClient()
        {
        }

        public virtual ReferrerDetails InstallReferrer => details ?? throw new InvalidOperationException("Service not connected. Please start a connection before using the service.");

        public static Builder NewBuilder(Context context)
        {
            return new Builder();
        }

        // Connects to the store's service; the listener hears of it on the main thread, as a service connection is.
        public virtual void StartConnection(IInstallReferrerStateListener listener)
        {
            details = new ReferrerDetails(Environment.GetEnvironmentVariable("BBT_INSTALL_REFERRER") ?? "utm_source=google-play&utm_medium=organic");
            new Handler(Looper.MainLooper).Post(() => listener.OnInstallReferrerSetupFinished(InstallReferrerResponse.Ok));
        }

        public virtual void EndConnection()
        {
            details = null;
        }

        public class Builder : Java.Lang.Object
        {
            internal Builder()
            {
            }

            public InstallReferrerClient Build()
            {
                return new InstallReferrerClient();
            }
        }

        public static class InstallReferrerResponse
        {
            public const int Ok = 0;
            public const int ServiceUnavailable = 1;
            public const int FeatureNotSupported = 2;
        }
    }
}
