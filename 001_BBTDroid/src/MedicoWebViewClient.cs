/*
 * Drives a WebView by showing a non-cancelable spinner while pages load, forwarding load start and
 * finish to subscribers, and choosing which navigations leave the WebView. An error seen in
 * OnReceivedError is held in a flag until the next OnPageFinished, which reports it in
 * ErrorEventArgs and resets it. Both ShouldOverrideUrlLoading overloads go through HandleUrlHook.
 * It tests mail links, garnolia_ob=1 links, the hospital marker, the login pop-up markers and the
 * external prefixes in that order, and lets every other URL load in place. Every visited-history
 * update raises ClearHistory.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Net.Http;
using Android.OS;
using BBT.Droid;
using Android.Webkit;
using Android.Annotation;
using BBTCore;

namespace BBT.Droid
{
	public class MedicoWebViewClient : WebViewClient
	{
		/// <summary>
		/// Built once in the constructor and reused for every page.
		/// </summary>
		ProgressDialog progressDialog;
		Context context;
		/// <summary>
		/// Set by OnReceivedError and read, then cleared, in OnPageFinished.
		/// </summary>
		bool isErrorOccurred;
		/// <summary>
		/// When null, no spinner appears on page start.
		/// </summary>
		public string LoadingMessage { get; set; }

		public event EventHandler<EventArgs> OnLoadStarted;
		public event EventHandler<ErrorEventArgs> OnLoadFinished;
		public event EventHandler ClearHistory;
		public event EventHandler<string> SettingGA;
		public event EventHandler ShowLoginPopUp;

		/// <summary>
		/// Matched as case-insensitive prefixes. Bare scheme names carry no colon, so any URL
		/// beginning with, say, "tel" matches.
		/// </summary>
		private List<string> outsideUrl = new List<string>
		{
			"mailto", "tel", "market", "intent", "sms", "https://play.google.com/", "https://www.google.com/maps"
		};

		public MedicoWebViewClient(Context context)
		{
			this.context = context;

			progressDialog = new ProgressDialog(context);
			progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
			progressDialog.SetCancelable(false);
		}

		/// <summary>
		/// The spinner is shown only if not already showing, so repeated page starts before a
		/// finish do not open it twice.
		/// </summary>
		public override void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
		{
			// ProgressDialog
			if (!progressDialog.IsShowing && LoadingMessage != null)
			{
				progressDialog.SetMessage(LoadingMessage);
				progressDialog.Show();
			}

			// 独自のイベント
			if (OnLoadStarted != null)
			{
				// The args are always null; handlers must not read them.
				OnLoadStarted(view, null);
			}

			base.OnPageStarted(view, url, favicon);
		}

		/// <summary>
		/// Dismiss runs on every finish, even when no spinner was shown.
		/// </summary>
		public override void OnPageFinished(WebView view, string url)
		{
			// ProgressDialog
			progressDialog.Dismiss();

			// 独自のイベント
			if (OnLoadFinished != null)
			{
				// The flag is reset only inside this block, so with no OnLoadFinished subscriber
				// an earlier error stays flagged for later loads.
				ErrorEventArgs eea = new ErrorEventArgs();
				eea.IsErrorOccurred = isErrorOccurred;

				// 連続押下対策
				isErrorOccurred = false;

				OnLoadFinished(view, eea);
			}

			base.OnPageFinished(view, url);
		}

		public override void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
		{
			// Only marks the failure; it is reported when the page finishes.
			isErrorOccurred = true;

			base.OnReceivedError(view, errorCode, description, failingUrl);
		}

		public override bool ShouldOverrideUrlLoading(WebView view, string url)
		{
			return HandleUrlHook(view, url);
		}

		/// <summary>
		/// This request-based overload is reduced to the URL string so both overloads share one
		/// rule set.
		/// </summary>
		[TargetApi(Value = (int)BuildVersionCodes.N)]
		public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
		{
			return HandleUrlHook(view, request.Url.ToString());
		}

		/// <summary>
		/// Returns true when the app handled the URL itself and the WebView must not load it, and
		/// false to let the WebView load it. The first matching check wins, so mailto is caught
		/// here before the generic prefix list would parse it as an intent.
		/// </summary>
		bool HandleUrlHook(WebView view, string url)
		{
			if (SettingGA != null)
			{
				// Raised for every URL before any matching, including URLs that then load in
				// place.
				SettingGA(view, url);
			}

			if (url.StartsWith("mailto:", StringComparison.Ordinal))
			{
				var uri = Android.Net.Uri.Parse(url);
				var mailIntent = new Intent(Intent.ActionSendto, uri);
				try
				{
					context.StartActivity(mailIntent);
				}
				catch (ActivityNotFoundException e)
				{
					// A missing mail app is only logged; true is still returned so the WebView
					// does not try to load the mailto URL.
					Console.WriteLine("Error URL: (" + url + ") " + e.Message);
				}
				return true;
			}

			// Matched anywhere in the URL and handed to an outside viewer through ACTION_VIEW.
			if (url.Contains("garnolia_ob=1"))
			{
				var viewIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
				context.StartActivity(viewIntent);
				return true;
			}

			// The tapped URL is not loaded; a fixed hospital page is loaded instead with platform
			// and service headers attached.
			if (url.Contains("ValneVikNotLoginHospital"))
			{
                var additionalHeaders = new Dictionary<string, string>();
                additionalHeaders.Add("X-PlatformKind", "App_Android");
                additionalHeaders.Add("X-ServiceCode", "App_bbt");
                view.LoadUrl("https://medico.example/hospital?utm_source=app&utm_medium=referral&utm_campaign=referral&utm_content=all_medico_hospital_bottom_text", additionalHeaders);
                return true;
			}

			// Either marker raises the same pop-up event, and the URL itself is not loaded.
			if (url.Contains("ValneVikLoginPoPUp") || url.Contains("ValneVikNotLoginSaitama"))
			{
				this.ShowLoginPopUp(view, System.EventArgs.Empty);
				return true;
			}

			if (outsideUrl.Exists((e) => { return url.StartsWith(e, StringComparison.OrdinalIgnoreCase); }))
			{
				try
				{
					// Scheme parsing accepts intent: URIs as well as plain ones. Clearing the
					// component and selector leaves resolution to action, data and category. The
					// browsable category restricts targets to activities that accept links.
					Intent parsedIntent = Intent.ParseUri(url, IntentUriType.Scheme);
					parsedIntent.AddCategory(Intent.CategoryBrowsable);
					parsedIntent.SetComponent(null);
					parsedIntent.SetSelector(null);
					context.StartActivity(parsedIntent);
				}
				catch (Exception e)
				{
					// Bad intent syntax or a missing handler is logged and swallowed; the URL
					// still counts as handled.
					Console.WriteLine("Error URL: (" + url + ") " + e.Message);
				}
				return true;
			}

			// Unmatched URLs stay in this WebView, unlike the ValneVik client.
			return false;
		}

		public override void DoUpdateVisitedHistory(WebView view, string url, bool isReload)
		{
			// The base call runs first; ClearHistory follows on every update, reloads included.
			base.DoUpdateVisitedHistory(view, url, isReload);

			if (ClearHistory != null)
			{
				ClearHistory(view, System.EventArgs.Empty);
			}
		}
	}
}
