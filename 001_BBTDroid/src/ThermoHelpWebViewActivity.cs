/*
 * Help screen that shows a web page in a WebView, chosen either by a direct URL or by a PageType.
 * GetUrl resolves the address once in OnCreate. The client's load-finished handler sets the title
 * and sends the page view to analytics. A finger lift on one particular help page sends the
 * WebView back to the starting URL.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using BBTCore;
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;

namespace BBT.Droid
{
	[Activity (Name= "bbt.droid.ThermoHelpWebViewActivity" , ScreenOrientation=ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme")]
	public class ThermoHelpWebViewActivity : BaseActivity, View.IOnTouchListener
	{
		public const string ExtraKeyPath = "path";
		private const string ExtraKeyType = "type";

		private WebView webView;
		private string url;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			SetContentView (Resource.Layout.WebViewActivity);

			Title = "";

			ActionBar.SetDisplayHomeAsUpEnabled (false);
			ActionBar.SetDisplayShowHomeEnabled (true);
			ActionBar.SetDisplayUseLogoEnabled (true);
			ActionBar.SetHomeButtonEnabled (true);
			ActionBar.SetLogo (Resource.Drawable.Icon_Header);

			SettingWebView ();
			url = GetUrl ();
			webView.LoadUrl(url);
		}

		protected override void OnResume()
		{
			// Set to false before base.OnResume runs, so the base class sees it on this resume;
			// the view is reported from the load-finished handler instead.
			this.trackingActivityAuto = false;
			base.OnResume ();
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			if (item.ItemId == Android.Resource.Id.Home)
			{
				Finish ();
				return true;
			}
			
			return base.OnOptionsItemSelected (item);
		}

		public bool OnTouch (View v, MotionEvent e)
		{
			// Compares the WebView's current URL with a string resource. On finger up it reloads
			// the URL from the intent and consumes the touch; every other touch passes through.
			if (webView.Url == GetString (Resource.String.how_to_wake_up_temperature_url) && e.Action == MotionEventActions.Up)
			{
				webView.LoadUrl (url);
				return true;
			}
			return false;
		}

		public static Intent CreateIntent (Context context, string path)
		{
			var intent = new Intent (context, typeof (ThermoHelpWebViewActivity));
			intent.PutExtra (ExtraKeyPath , path);
			return intent;
		}
		
		public static Intent CreateIntent (Context context , PageType type)
		{
			var intent = new Intent (context , typeof (ThermoHelpWebViewActivity));
			// The type is carried as the enum name and compared with ToString in GetUrl and in the
			// title handler.
			intent.PutExtra (ExtraKeyType , type.ToString ());
			return intent;
		}

		private void SettingWebView ()
		{
			webView = FindViewById<WebView> (Resource.Id.WebView);
			webView.Settings.JavaScriptEnabled = true;
			webView.Settings.TextZoom = 100;
			var client = new ThermoHelpWebViewClient ();
			client.OnLoadStarted += (sender, e) =>
			{
				Title = "";
			};
			
			client.OnLoadFinsihed += (sender, e) =>
			{
				var pageType = Intent.GetStringExtra (ExtraKeyType);
				var path = Intent.GetStringExtra (ExtraKeyPath);
				// The sync-failure page and any path containing the okbiz host prefix get a fixed
				// FAQ title. Other pages use the document title from the event.
				if (pageType == PageType.SyncUnsuccessful.ToString () || (path != null && path.Contains("https://secure.okbiz.")))
				{
					Title = "よくある質問";
				}
				else
				{
					Title = e.Title;
				}

				GAManager.GetInstance(this).TrackingView("お客様サポート_" + Title , Class.SimpleName);
			};
			
			webView.SetWebViewClient (client);
			webView.SetVerticalScrollbarOverlay (true);
			webView.SetOnTouchListener (this);
			webView.ClearCache (true);
		}
		
		private string GetUrl ()
		{
			var path = Intent.GetStringExtra (ExtraKeyPath);
			// A non-empty path always wins over the type. If neither yields a URL, an empty string
			// is loaded.
			if (!string.IsNullOrEmpty (path))
			{
				return path;
			}

			var type = Intent.GetStringExtra (ExtraKeyType);
			if (type == PageType.HowToSync.ToString ())
			{
				return Settings.GetStringConfiguration (this , "thermo_help_how_to_sync");
			}
			
			if (type == PageType.SyncUnsuccessful.ToString ())
			{
				return Settings.GetStringConfiguration (this , "thermo_sync_unsuccessful");
			}
			
			return "";
		}

		public enum PageType
		{
			HowToSync ,
			SyncUnsuccessful
		}

	}
}
