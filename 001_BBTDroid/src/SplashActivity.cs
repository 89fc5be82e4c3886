/*
 * Decides which screen the app opens first, whether from the launcher or from a deep link.
 * OnCreate finishes at once for an exit request, or jumps straight to HomeActivity for the
 * fast-to-home extras. Otherwise it starts a worker thread that runs FinishSplash. FinishSplash
 * reads the boot, token, merge and permission flags from SharedPreferencesManager, picks the next
 * activity and starts it back on the UI thread. OnPause and OnResume together make the splash
 * close itself once it has been covered.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Util;
using Android.Views;
using Java.Lang;
using Android.Content.Res;
using Android.Telephony;
using Java.Util;
using Java.Security;
using BBTCore;
using MelneLio;
using System.Threading;
using Firebase.Crashlytics;

namespace BBT.Droid
{
	[Activity(MainLauncher = true , ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, ScreenOrientation=ScreenOrientation.Portrait, Theme = "@style/SplashActivityTheme", NoHistory = true, Exported = true, LaunchMode = LaunchMode.SingleTask)]
	[IntentFilter(new[] {Android.Content.Intent.ActionView }, Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable }, DataScheme = "@string/luna_cooperation_bbtgraph_url_schema", DataHost = "@string/luna_cooperation_bbtgraph_url_host")]
	public class SplashActivity : Activity
	{
		// The exit flag and the two fast-to-home flags are read from the incoming intent. The
		// bbtgraph and startup keys are written into the intent for the next activity.
		public static readonly string ExtraKeyExit = "exit";
		public static readonly string ExtraKeyBbtGraph = "bbtgraph";
		public const string MoveFastToHome = "moveFastToHome";
		public const string MoveFastToHomeWithoutStartup = "moveFastToHomeWithoutStartup";
		public const string StartUpExtraKey = "startup";
		private bool isPause;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			Microsoft.Maui.ApplicationModel.Platform.Init(this, bundle);
			RequestWindowFeature (WindowFeatures.NoTitle);
			SetContentView (Resource.Layout.Splash);

			// An exit request closes the splash before any routing, so no other activity is
			// started.
			if (this.Intent.GetBooleanExtra (ExtraKeyExit, false)) {
				Finish ();
				return;
			}

			// 靴べらからの起動
			if (Intent.GetBooleanExtra (MoveFastToHome, false) || Intent.GetBooleanExtra (MoveFastToHomeWithoutStartup, false)) {
				var homeIntent = new Intent (ApplicationContext, typeof(HomeActivity));
				// MoveFastToHomeWithoutStartup wins when both flags are set, because the startup
				// extra is added only when it is absent.
				if (!Intent.GetBooleanExtra (MoveFastToHomeWithoutStartup, false)) {
					homeIntent.PutExtra (StartUpExtraKey, true);
				}
				StartActivity (homeIntent);

				// Lunaアカウント連携フローの表示をスキップするためのフラグ。
				SharedPreferencesManager.SaveMergeValneVikDataCompleteFlag (ApplicationContext, true);
				return;
			}
			
			// 通常起動
			var th = new System.Threading.Thread(new System.Threading.ThreadStart(() =>
				{
					FinishSplash();
				}));
			th.Start();
		}

		/// <summary>
		/// 前にもどれないようにOnResumeで終了する
		/// </summary>
		protected override void OnResume()
		{
			base.OnResume();
			// isPause is set only in OnPause, so the first resume keeps the splash and any later
			// resume finishes it.
			if (isPause)
			{
				Finish();
			}
		}

		protected override void OnPause()
		{
			base.OnPause();
			isPause = true;
		}
		
		private void FinishSplash()
		{
			Intent intent;
			
			// Keeps the splash on screen for 600 ms, on the worker thread, before routing.
			System.Threading.Thread.Sleep(600);
			
			// First boot: a client token routes through the Valnevik flow, then permission, then
			// start setting; without a token the link flow is skipped.
			if (SharedPreferencesManager.GetInitialBoot(ApplicationContext)) {
				var tokenExsits = (SharedPreferencesManager.GetClientToken (ApplicationContext) != null);
				var isCompleteValneVikFlow = SharedPreferencesManager.GetMergeValneVikDataCompleteFlag(this);
				var isPermissionComplete = SharedPreferencesManager.GetPermissionCompleteFlag(this);
				// Trace: on first boot with a token, the merge flag set and the permission flag
				// unset, this goes to PermissionActivity. Without a token the merge flag is never
				// used.
				if (tokenExsits) {
					if (!isCompleteValneVikFlow) {
						intent = new Intent (ApplicationContext, typeof(ValneVikAboutUseActivity));
					} else if (isPermissionComplete) {
						intent = new Intent (ApplicationContext, typeof(StartSettingActivity));
					} else {
						intent = new Intent (ApplicationContext, typeof(PermissionActivity));
					}
				}
				else {
					if(isPermissionComplete) {
						intent = new Intent (ApplicationContext, typeof(StartSettingActivity));
					}
					else {
						intent = new Intent (ApplicationContext, typeof(PermissionActivity));
					}
				}
			} else {
				// Later launches mark permission as complete and copy every extra of the launch
				// intent into the HomeActivity intent.
				SharedPreferencesManager.SavePermissionCompleteFlag (ApplicationContext, true);
				intent = new Intent (ApplicationContext, typeof(HomeActivity));
				intent.PutExtras (Intent);
				
				if (SharedPreferencesManager.GetClientToken (ApplicationContext) != null) {
					// The bbtgraph extra is added only when a client token exists and the launch
					// URI's scheme and host both equal the string resources used by the intent
					// filter.
					if (Intent != null && Intent.Data != null && Intent.Data.Scheme != null && Intent.Data.Scheme == Resources.GetString (Resource.String.luna_cooperation_bbtgraph_url_schema) && Intent.Data.Host != null && Intent.Data.Host == Resources.GetString (Resource.String.luna_cooperation_bbtgraph_url_host)) {
						intent.PutExtra (ExtraKeyBbtGraph, true);
					}
				}
			}
			
			// Every route in FinishSplash reaches this line, so the next activity always receives
			// startup=true.
			intent.PutExtra (StartUpExtraKey, true);
			
			
			// StartActivity is sent to the UI thread because this method runs on the worker
			// thread.
			RunOnUiThread (() => StartActivity (intent));
		}
		
		public override bool OnKeyDown(Keycode keyCode, KeyEvent e) {
			if (keyCode == Keycode.Back) {
				return false; // 戻るキー無効
			}
			return base.OnKeyDown(keyCode, e);
		}


	}
}
