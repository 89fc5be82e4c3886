using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// The graph page for saving as an image, with the range to save: the last 60 days, or half a
    /// year when the range switch is on (SharedPreferencesManager's graph-output range). The page
    /// asks JSBridge for the range's first day.
    /// </summary>
    [Activity(
        Label = "@string/graph_output_title",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden,
        Theme = "@style/CustomActivityTheme")]
    public class GraphOutPutActivity : BaseActivity
    {
        const int SixtyDays = 60;

        public static DateTime GetMinDate(Context context)
        {
            int days = SharedPreferencesManager.GetGraphOutDaysRange(context) ? GraphLogic.GetTimeSpanFromToDayToHalfYearAgo() : SixtyDays;
            return DateTime.Today.AddDays(-days);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_graph_output);

            var bridge = new JSBridge();
            GraphActivity.SetGraphDataEvents(bridge, new GraphFacade(new ValneVikInfoDao(ApplicationContext)));
            bridge.GetGraphOutPutMinDay += (sender, e) => e.DraftDate = GetMinDate(this);

            var webView = FindViewById<WebView>(Resource.Id.graph_output_webview);
            webView.Settings.JavaScriptEnabled = true;
            webView.AddJavascriptInterface(bridge, "JSBridge");
            webView.LoadUrl(GraphActivity.GraphUrl);

            var rangeSwitch = FindViewById<Switch>(Resource.Id.graph_output_range);
            rangeSwitch.Checked = SharedPreferencesManager.GetGraphOutDaysRange(this);
            rangeSwitch.CheckedChange += delegate
            {
                SharedPreferencesManager.SaveGraphOutDaysRange(this, rangeSwitch.Checked);
                webView.LoadUrl(GraphActivity.GraphUrl);
            };
        }
    }
}
