using Android.Content;

namespace BBT.Droid
{
    /// <summary>
    /// Client of the usage-guide and support pages. They are the pages of the data-sharing
    /// services list, so the links are routed as in ValneVikWebViewClient.
    /// </summary>
    public class UtilizationWebViewActivityClient : ValneVikWebViewClient
    {
        public UtilizationWebViewActivityClient(Context context) : base(context)
        {
        }
    }
}
