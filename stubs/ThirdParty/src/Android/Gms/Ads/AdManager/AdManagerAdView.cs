// Stand-in for Android.Gms.Ads.AdManager.AdManagerAdView (Xamarin.GooglePlayServices.Ads): prints each ad request's targeting; no ad is served or shown.
using Android.Content;
using Android.Host;
using Android.Views;

namespace Android.Gms.Ads.AdManager
{
    public class AdManagerAdView : ViewGroup
    {
        public AdManagerAdView(Context context) : base(context)
        {
        }

        public virtual void LoadAd(AdManagerAdRequest adManagerAdRequest)
        {
            AndroidHost.Current?.Print("ad request" + string.Concat(adManagerAdRequest.CustomTargeting.Select(t => " " + t.Key + "=" + t.Value)));
        }
    }
}
