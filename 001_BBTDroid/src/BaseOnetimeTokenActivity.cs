using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Webkit;
using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// Base of the web screens whose pages take a logged-in user through a one-time token.
    /// </summary>
    public abstract class BaseOnetimeTokenActivity : BaseMenuActivity
    {
        protected abstract WebView GetWebView();

        /// <summary>
        /// Gets a one-time token for the client token off the UI thread, then loads url with it in
        /// the X-OnetimeToken header, beside the platform and service headers the pages get. When
        /// no token comes back the page is loaded with those two headers only.
        /// </summary>
        protected void LoadOnetimeTokenAndReloadPage(string url, string clientToken)
        {
            Task.Factory.StartNew(() =>
            {
                return new OnetimeTokenFacade().GetOnetimeToken(clientToken);
            }).ContinueWith(result =>
            {
                RunOnUiThread(() =>
                {
                    var headers = new Dictionary<string, string>();
                    headers.Add("X-PlatformKind", "App_Android");
                    headers.Add("X-ServiceCode", "App_bbt");
                    OnetimeTokenJson onetimeToken = result.Result;
                    if (onetimeToken != null && !string.IsNullOrEmpty(onetimeToken.OnetimeToken))
                    {
                        headers.Add("X-OnetimeToken", onetimeToken.OnetimeToken);
                    }
                    GetWebView().LoadUrl(url, headers);
                });
            });
        }
    }
}
