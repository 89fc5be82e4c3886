// Stand-in for Com.Android.Installreferrer.Api.ReferrerDetails (Xamarin.Android.InstallReferrer): what the store knows of the app's install.
namespace Com.Android.Installreferrer.Api
{
    public class ReferrerDetails : Java.Lang.Object
    {
        internal ReferrerDetails(string installReferrer)
        {
            InstallReferrer = installReferrer;
        }

        public virtual string InstallReferrer { get; }
    }
}
