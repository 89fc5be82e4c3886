using Android.Content;
using Android.Webkit;

namespace BBT.Droid
{
    /// <summary>
    /// Client of the survey page; reaching the survey's thank-you page records the survey as
    /// answered.
    /// </summary>
    public class EnqueteWebViewClient : CommonWebViewClient
    {
        private Context context;

        public EnqueteWebViewClient(Context context) : base(context)
        {
            this.context = context;
        }

        public override void OnPageFinished(WebView view, string url)
        {
            if (url.Contains("survey-thanks"))
            {
                SharedPreferencesManager.SaveEnqueteCompletion(context, true);
            }

            base.OnPageFinished(view, url);
        }
    }
}
