/*
 * Builds ad targeting for one banner slot from stored cycle data and preferences, then requests an
 * ad with it. Load collects the values from a ValneVikInfoDao, an AdParamGenerator, an AdParam and
 * SharedPreferencesManager into string pairs. RequestAd adds each pair as custom targeting on a
 * single request and loads it into an ad view that is created on the first call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Gms.Ads.AdManager;
using Android.Util;
using Android.Widget;
using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// Ad banner slot. Load builds the targeting parameters for the slot and sends the ad request
    /// through the ad view it holds.
    /// </summary>
    public class BannerView : FrameLayout
    {
        /// <summary>
        /// Created and added as a child by the first RequestAd; later loads reuse it, so the frame
        /// holds at most one ad view.
        /// </summary>
        private AdManagerAdView adView;

        public BannerView(Context context) : base(context)
        {
        }

        public BannerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// The position is the only value the caller picks; its enum name is sent as the position
        /// targeting.
        /// </summary>
        public void Load(AdParam.Position position)
        {
            var dao = new ValneVikInfoDao(Context);
            var generator = new AdParamGenerator();
            var adParam = new AdParam();
            var menstrualParams = generator.GetMenstrualParams(dao);

            // Every value is sent as a string, each under its own AdParam.Key, so a later entry
            // with a duplicate key would throw while the dictionary is built.
            var targeting = new Dictionary<string, string>
            {
                { AdParam.Key.position, position.ToString() },
                { AdParam.Key.Stage, menstrualParams.Stage.ToString() },
                { AdParam.Key.ForecastCountDown, menstrualParams.ForecastCountDown.ToString() },
                { AdParam.Key.UsePeriod, generator.GetUsePeriod(new DateTime(SharedPreferencesManager.GetDownLoadTime(Context))) },
                { AdParam.Key.HopeStage, adParam.ToHopeType(SharedPreferencesManager.GetHopeType(Context)).ToString() },
                { AdParam.Key.menstrualCycle, generator.GetMenstrualCycle(dao).ToString() },
                { AdParam.Key.cycleError, generator.GetCycleError(dao).ToString() },
                { AdParam.Key.dfpUser, adParam.GetUserType(dao.GetClientToken()).ToString() },
            };
            RequestAd(targeting);
        }

        private void RequestAd(Dictionary<string, string> targeting)
        {
            // Without this check each Load would add another ad view to the frame.
            if (adView == null)
            {
                adView = new AdManagerAdView(Context);
                AddView(adView);
            }
            var builder = new AdManagerAdRequest.Builder();
            foreach (var entry in targeting)
            {
                builder.AddCustomTargeting(entry.Key, entry.Value);
            }
            // Each call sends a fresh request, so a second Load replaces the targeting of the
            // first.
            adView.LoadAd(builder.Build());
        }
    }
}
