// Stand-in for Android.Webkit.CookieManager (Mono.Android): the WebView cookie store, by host.
namespace Android.Webkit
{
    public class CookieManager : Java.Lang.Object
    {
        readonly Dictionary<string, Dictionary<string, string>> cookies = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        CookieManager()
        {
        }

        public static CookieManager Instance { get; } = new CookieManager();

        internal bool AcceptCookie { get; private set; } = true;

        public virtual void SetAcceptCookie(bool accept)
        {
            AcceptCookie = accept;
        }

        // Keeps "name=value" for the URL's host, or for the Domain the cookie names.
        public virtual void SetCookie(string url, string value)
        {
            // Only the name=value pair and Domain are kept, and Path, Expires and Max-Age are
            // dropped, so nothing expires, unlike in Android's store.
            var parts = value.Split(';').Select(p => p.Trim()).ToArray();
            int eq = parts[0].IndexOf('=');
            if (eq <= 0)
            {
                return;
            }
            string domain = parts.Skip(1).FirstOrDefault(p => p.StartsWith("domain=", StringComparison.OrdinalIgnoreCase))?.Substring(7).TrimStart('.') ?? HostOf(url);
            lock (cookies)
            {
                if (!cookies.TryGetValue(domain, out var jar))
                {
                    cookies[domain] = jar = new Dictionary<string, string>();
                }
                jar[parts[0].Substring(0, eq)] = parts[0].Substring(eq + 1);
            }
        }

        public virtual string? GetCookie(string url)
        {
            string host = HostOf(url);
            lock (cookies)
            {
                var pairs = cookies.Where(c => host.Equals(c.Key, StringComparison.OrdinalIgnoreCase) || host.EndsWith("." + c.Key, StringComparison.OrdinalIgnoreCase)).SelectMany(c => c.Value).Select(p => p.Key + "=" + p.Value).ToList();
                return pairs.Count == 0 ? null : string.Join("; ", pairs);
            }
        }

        public virtual void RemoveAllCookies(IValueCallback? callback)
        {
            bool removed;
            lock (cookies)
            {
                removed = cookies.Count > 0;
                cookies.Clear();
            }
            if (callback != null)
            {
                Android.OS.Looper.MainLooper.Post(() => callback.OnReceiveValue(new Java.Lang.Object(removed)));
            }
        }

        /// <summary>
        /// Does nothing here, as cookies live only in memory, while Android writes them to storage.
        /// </summary>
        public virtual void Flush()
        {
        }

        static string HostOf(string url)
        {
            return Android.Net.Uri.Parse(url ?? "").Host ?? "";
        }
    }
}
