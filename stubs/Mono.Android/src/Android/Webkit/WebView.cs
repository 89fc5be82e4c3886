// Stand-in for Android.Webkit.WebView (Mono.Android): keeps its URL, the headers of that load and its history and makes its client's callbacks for each load; pages are not fetched or drawn.
using System.Globalization;
using System.Reflection;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Util;
using Android.Views;
using Java.Interop;

namespace Android.Webkit
{
    public class WebView : View
    {
        readonly List<string> history = new List<string>();
        readonly Dictionary<string, Java.Lang.Object> interfaces = new Dictionary<string, Java.Lang.Object>();
        int index = -1;
        bool destroyed;
        WebViewClient? client;

        public WebView(Context context) : base(context)
        {
        }

        public WebView(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public virtual WebSettings Settings { get; } = new WebSettings();

        public virtual string? Url { get; private set; }

        /// <summary>
        /// The URL stands in for the title, where Android gives the loaded page's own title.
        /// </summary>
        public virtual string? Title => Url;

        // The headers the app gave with the load that showed the current page.
        internal IDictionary<string, string>? Headers { get; private set; }

        internal IReadOnlyDictionary<string, Java.Lang.Object> Interfaces => interfaces;

        public virtual void LoadUrl(string url)
        {
            LoadUrl(url, null);
        }

        public virtual void LoadUrl(string url, IDictionary<string, string>? additionalHttpHeaders)
        {
            // javascript: URLs are dropped with no script run, where Android evaluates them in the
            // current page.
            if (url.StartsWith("javascript:", StringComparison.Ordinal))
            {
                return;
            }
            Looper.MainLooper.Post(() => Load(url, true, additionalHttpHeaders));
        }

        public virtual bool CanGoBack()
        {
            return index > 0;
        }

        public virtual bool CanGoForward()
        {
            return index + 1 < history.Count;
        }

        public virtual void GoBack()
        {
            if (CanGoBack())
            {
                index--;
                Looper.MainLooper.Post(() => Load(history[index], false));
            }
        }

        public virtual void GoForward()
        {
            if (CanGoForward())
            {
                index++;
                Looper.MainLooper.Post(() => Load(history[index], false));
            }
        }

        public virtual void ClearHistory()
        {
            if (index >= 0)
            {
                var current = history[index];
                history.Clear();
                history.Add(current);
                index = 0;
            }
        }

        public virtual void ClearCache(bool includeDiskFiles)
        {
        }

        /// <summary>
        /// Loads already posted to the main looper still run afterwards, while Android stops the
        /// page loading.
        /// </summary>
        public virtual void StopLoading()
        {
        }

        public virtual void Destroy()
        {
            destroyed = true;
        }

        public virtual void SetWebViewClient(WebViewClient? client)
        {
            this.client = client;
        }

        /// <summary>
        /// The chrome client is dropped, so it gets none of the progress, title or dialog callbacks
        /// it would get on Android.
        /// </summary>
        public virtual void SetWebChromeClient(WebChromeClient? client)
        {
        }

        public virtual void SetVerticalScrollbarOverlay(bool overlay)
        {
        }

        public virtual void AddJavascriptInterface(Java.Lang.Object @object, string name)
        {
            interfaces[name] = @object;
        }

        // A link followed in the page: the client may take it; with no client the link goes to the browser.
        internal void Follow(string url)
        {
            if (client == null)
            {
                Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
                return;
            }
            if (!client.ShouldOverrideUrlLoading(this, new WebResourceRequest(url)))
            {
                Load(url, true);
            }
        }

        // A page script calling an object added with AddJavascriptInterface, as the WebView's bridge thread does.
        internal object? CallJavascript(string name, string method, string[] args)
        {
            if (!Settings.JavaScriptEnabled || !interfaces.TryGetValue(name, out var target))
            {
                throw new ArgumentException("the page has no JavaScript object " + name);
            }
            var found = target.GetType().GetMethods().FirstOrDefault(m => m.GetCustomAttribute<JavascriptInterfaceAttribute>() != null && (m.GetCustomAttribute<ExportAttribute>()?.Name ?? m.Name) == method && m.GetParameters().Length == args.Length) ?? throw new ArgumentException("the object has no JavaScript method " + method);
            var values = found.GetParameters().Select((p, i) => p.ParameterType == typeof(Java.Lang.String) ? new Java.Lang.String(args[i]) : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            return Task.Run(() => found.Invoke(target, values)).GetAwaiter().GetResult();
        }

        void Load(string url, bool push, IDictionary<string, string>? headers = null)
        {
            if (destroyed)
            {
                return;
            }
            Url = url;
            Headers = headers;
            client?.OnPageStarted(this, url, null);
            if (push)
            {
                history.RemoveRange(index + 1, history.Count - index - 1);
                history.Add(url);
                index = history.Count - 1;
            }
            client?.DoUpdateVisitedHistory(this, url, false);
            if (!AndroidHost.Current.NetworkOn && (url.StartsWith("http:", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https:", StringComparison.OrdinalIgnoreCase)))
            {
                client?.OnReceivedError(this, new WebResourceRequest(url), new WebResourceError(ClientError.HostLookup, "net::ERR_INTERNET_DISCONNECTED"));
            }
            client?.OnPageFinished(this, url);
        }
    }
}
