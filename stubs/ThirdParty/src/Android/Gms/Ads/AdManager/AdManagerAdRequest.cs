// Stand-in for Android.Gms.Ads.AdManager.AdManagerAdRequest (Xamarin.GooglePlayServices.Ads): an ad request with the targeting the app gives it.
namespace Android.Gms.Ads.AdManager
{
    public class AdManagerAdRequest : Java.Lang.Object
    {
        AdManagerAdRequest(List<KeyValuePair<string, string>> customTargeting)
        {
            CustomTargeting = customTargeting;
        }

        internal List<KeyValuePair<string, string>> CustomTargeting { get; }

        public class Builder : Java.Lang.Object
        {
            readonly List<KeyValuePair<string, string>> customTargeting = new List<KeyValuePair<string, string>>();

            public virtual Builder AddCustomTargeting(string key, string value)
            {
                // Repeated keys are all kept here; the SDK keeps only a key's last value.
                customTargeting.Add(new KeyValuePair<string, string>(key, value));
                return this;
            }

            public virtual AdManagerAdRequest Build()
            {
                return new AdManagerAdRequest(customTargeting.ToList());
            }
        }
    }
}
