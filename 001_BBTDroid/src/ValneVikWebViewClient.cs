/*
 * Drives a WebView for ValneVik pages: a non-cancelable spinner during loads, events on load start
 * and finish, and an error flag carried from OnReceivedError to the next finish. Both
 * ShouldOverrideUrlLoading overloads go through handleUrlHook. Every branch of handleUrlHook
 * returns true, so each navigation that reaches it is sent elsewhere instead of loading in this
 * WebView. It first checks URL-decoded endings for the data-sharing guide and FAQ links, which log
 * analytics and open configured pages. Then okbiz pages go to a new ValneVikWebViewActivity,
 * garnolia_ob=1 links and external prefixes go to outside apps, and anything else goes to
 * ACTION_VIEW.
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
using BBTCore;
using Android.Provider;
using Android.Widget;
using Android.Annotation;

namespace BBT.Droid
{
	public class ValneVikWebViewClient : WebViewClient
	{
		private Context context;
		/// <summary>
		/// Built once in the constructor and reused for every page.
		/// </summary>
		private ProgressDialog progressDialog;

		public string LoadingMessage { get; set; }

		public event EventHandler<EventArgs> OnLoadStarted;
		public event EventHandler<ErrorEventArgs> OnLoadFinished;

		/// <summary>
		/// Reported and cleared in OnPageFinished, but only when OnLoadFinished has a subscriber.
		/// </summary>
		private bool isErrorOccurred;

		/// <summary>
		/// Matched as case-insensitive prefixes; bare scheme names without a colon match any URL
		/// starting with those letters.
		/// </summary>
		private List<string> outsideUrl = new List<string>
		{
			"mailto", "tel", "market", "intent", "sms", "https://play.google.com/", "https://www.google.com/maps"
		};

		public ValneVikWebViewClient(Context context)
		{
			this.context = context;

			progressDialog = new ProgressDialog(context);
			progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
			progressDialog.SetCancelable(false);
		}

		/// <summary>
		/// The spinner is shown only when LoadingMessage is set and the spinner is not already
		/// showing.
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
				// The args are always null.
				OnLoadStarted(view, null);
			}

			base.OnPageStarted(view, url, favicon);
		}

		public override void OnPageFinished(WebView view, string url)
		{
			// ProgressDialog
			progressDialog.Dismiss();

			// 独自のイベント
			if (OnLoadFinished != null)
			{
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
			// Only marks the failure; the next finish reports it.
			isErrorOccurred = true;

			base.OnReceivedError(view, errorCode, description, failingUrl);
		}

		public override bool ShouldOverrideUrlLoading(WebView view, string url)
		{
			return handleUrlHook(view, url);
		}

		[TargetApi(Value = (int)BuildVersionCodes.N)]
		public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
		{
			// Reduced to the URL string so both overloads share one rule set.
			return handleUrlHook(view, request.Url.ToString());
		}
		
		/// <summary>
		/// Checks run in order and the first match wins. URL decoding lets percent-encoded Japanese
		/// text at the end of a link compare equal to the literal markers. For example, an encoded
		/// link ending in "よくある質問URL" decodes and matches the second check.
		/// </summary>
		private bool handleUrlHook(WebView view, string url)
		{
			if (HttpUtility.UrlDecode(url).EndsWith("データ共有手順を確認URL"))
			{
				GAManager.GetInstance(context).TrackEvent(
					"お客様サポート",
					"クリック",
					"お客様サポート_サービス間でデータ共有する_データ共有手順",
					1);
				
				// The tapped URL is not opened; the configured howto_merge_lunaid_url opens in an
				// outside viewer instead.
				string url2 = Settings.GetStringConfiguration(context, "howto_merge_lunaid_url");
				Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url2));
				context.StartActivity(intent);
				return true;
			}
			
			if (HttpUtility.UrlDecode(url).EndsWith("よくある質問URL"))
			{
				GAManager.GetInstance(context).TrackEvent(
					"お客様サポート",
					"クリック",
					"お客様サポート_サービス間でデータ共有する_よくある質問",
					1);
				
				string path = Settings.GetStringConfiguration(context, "valneVik_about_faq_url");
				// The FAQ screen receives its page through the "path" extra and its heading
				// through "title".
				Intent intent = new Intent(context, typeof(InquiryFormWebViewActivity));
				intent.PutExtra("path", path);
				intent.PutExtra("title", "よくある質問");
				context.StartActivity(intent);
				return true;
			}
			
			// Leads to the same event and FAQ screen as the previous branch.
			if (HttpUtility.UrlDecode(url).EndsWith("link_faq.html"))
			{
				GAManager.GetInstance(context).TrackEvent(
					"お客様サポート",
					"クリック",
					"お客様サポート_サービス間でデータ共有する_よくある質問",
					1);
				
				string path = Settings.GetStringConfiguration(context, "valneVik_about_faq_url");
				Intent intent = new Intent(context, typeof(InquiryFormWebViewActivity));
				intent.PutExtra("path", path);
				intent.PutExtra("title", "よくある質問");
				context.StartActivity(intent);
				return true;
			}

			// These pages open in a new ValneVikWebViewActivity instead of this WebView.
			if (url.Contains("https://secure.okbiz."))
			{
				// The full original URL is passed on as "path".
				Intent intent = new Intent(context, typeof(ValneVikWebViewActivity));
				intent.PutExtra("path", url);
				context.StartActivity(intent);
				return true;
			}

			if (url.Contains("garnolia_ob=1"))
			{
				// Opened by an outside viewer.
				Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
				context.StartActivity(intent);
				return true;
			}

			if (outsideUrl.Exists((e) => { return url.StartsWith(e, StringComparison.OrdinalIgnoreCase); }))
			{
				try
				{
					// Intent-scheme parsing accepts intent: URIs too. Clearing the component and
					// selector, and adding the browsable category, leaves resolution to activities
					// that accept links.
					Intent parsedIntent = Intent.ParseUri(url, IntentUriType.Scheme);
					parsedIntent.AddCategory(Intent.CategoryBrowsable);
					parsedIntent.SetComponent(null);
					parsedIntent.SetSelector(null);
					context.StartActivity(parsedIntent);
				}
				catch (Exception e)
				{
					// Bad syntax or a missing handler is logged and swallowed; the URL still
					// counts as handled.
					Console.WriteLine("Error URL: (" + url + ") " + e.Message);
				}
				return true;
			}

			// Every URL no earlier check matched, ordinary web pages included, is handed to
			// ACTION_VIEW instead of loading here.
			Android.Net.Uri uri = Android.Net.Uri.Parse(url);
			Intent otherIntent = new Intent(Intent.ActionView, uri);
			context.StartActivity(otherIntent);
			return true;
		}
	}
}
