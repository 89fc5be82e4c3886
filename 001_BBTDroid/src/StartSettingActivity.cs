/*
 * First-run screen that asks whether the user already has an account. The login button records the
 * Setting flow type, clears the merge flag and cookies, and opens LoginWebViewActivity with an
 * authentication URL. The other button looks for a companion app through its package and a content
 * provider, then opens a register or login screen depending on the value it reports. Any other
 * result or failure falls back to SelectFirstMenstruationActivity.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using BBTCore;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Java.Lang;
using Android.Text;

namespace BBT.Droid
{
	[Activity (Label = "", ScreenOrientation=ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme")]
	public class StartSettingActivity : BaseActivity
	{
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			ActionBar.SetCustomView (Resource.Layout.Actionbar_Base_Simple);
			ActionBar.SetDisplayShowCustomEnabled(true);

			SetContentView (Resource.Layout.Start_Setting);

			var textMes1 = FindViewById (Resource.Id.textMes1) as TextView;
			var login_MenText = FindViewById (Resource.Id.mens_login_text) as TextView;
			var message = GetString (Resource.String.start_setting_message);
			// Below API 24 (N) the flag-less Html.FromHtml overload is used, because the overload
			// with options does not exist there; legacy mode is passed on newer versions.
			if (Build.VERSION.SdkInt < BuildVersionCodes.N)
			{
				textMes1.SetText (Html.FromHtml (message), TextView.BufferType.Normal);
			}
			else
			{
				textMes1.SetText (Html.FromHtml (message, FromHtmlOptions.ModeLegacy), TextView.BufferType.Normal);
			}
			var loginMessage = GetString (Resource.String.start_setting_login_message);
			if (Build.VERSION.SdkInt < BuildVersionCodes.N)
			{
				login_MenText.SetText (Html.FromHtml (loginMessage), TextView.BufferType.Normal);
			}
			else
			{
				login_MenText.SetText (Html.FromHtml (loginMessage, FromHtmlOptions.ModeLegacy), TextView.BufferType.Normal);
			}

			var loginMensButton = FindViewById<Button> (Resource.Id.loginMensButton);
			loginMensButton.Click += (sender, e) =>
			{
				GAManager.GetInstance (this).TrackEvent ("初回フロー" , "クリック" , "ログイン確認_ログイン");

				// The authorization client id comes from app configuration, and the provider_type
				// parameter is appended to the URL that GetAuthenticateUrl returns.
				var authenticateUrl = BBTCore.Const.GetAuthenticateUrl (Settings.GetStringConfiguration (ApplicationContext , "AuthorizationProvider_ClientId")) + "&provider_type=5";
				// Records this flow type and clears the merge flag, so the splash routes to the
				// Valnevik flow again next time.
				SharedPreferencesManager.SaveValneVikInitFlowType (this , ValneVikInitFlowType.Setting);
				SharedPreferencesManager.SaveMergeValneVikDataCompleteFlag (this , false);
				LoginHelper.ClearCookies (this);
				var loginIntent = new Intent (this , typeof (LoginWebViewActivity));
				loginIntent.PutExtra ("path" , authenticateUrl);
				loginIntent.PutExtra ("FromWhere" , (int)LoginWebViewActivity.FromWhereType.SettingLogin);
				StartActivity (loginIntent);
			};

			var notLoginMensButton = FindViewById<Button> (Resource.Id.notLoginMensButton);
			notLoginMensButton.Click += (sender, e) =>
			{
				GAManager.GetInstance (this).TrackEvent ("初回フロー" , "クリック" , "ログイン確認_はじめて設定");

				try
				{
					// GetPackageInfo throws when the configured package is not installed, and the
					// catch below turns that into the fallback screen.
					var packageInfo = PackageManager.GetPackageInfo (Settings.GetStringConfiguration (this , "lunaluna_lite_package_name") , PackageInfoFlags.MetaData);
					var isMatched = false;

					// API28(Pie)以降
					if (Build.VersionCodes.P <= Build.VERSION.SdkInt)
					{
						if (packageInfo.LongVersionCode >= 114L)
						{
							isMatched = true;
						}
					}
					else
					{
						if (packageInfo.VersionCode >= 114)
						{
							isMatched = true;
						}
					}

					if (isMatched)
					{
						using (var cursor = ContentResolver.Query (Android.Net.Uri.Parse (Settings.GetStringConfiguration (this , "lunaapp_content_uri")) , null , null , null , null , null))
						{
							if (cursor == null)
							{
								StartSelectMensActivity ();
								return;
							}

							// Only the first column of the first row is read: 0 opens
							// registration, 1 opens login, and any other value opens the fallback.
							cursor.MoveToFirst ();
							switch (cursor.GetInt (0))
							{
								case 0:
									var registerIntent = new Intent (this , typeof (LunaIDRegisterInLunaAppActivity));
									StartActivity (registerIntent);
									break;
								case 1:
									var loginIntent = new Intent (this , typeof (LunaIDLoginInLunaAppActivity));
									StartActivity (loginIntent);
									break;
								default :
									StartSelectMensActivity ();
									break;
							}
						}
					}
					else
					{
						StartSelectMensActivity ();
					}
				}
				catch
				{
					StartSelectMensActivity ();
				}
			};
		}

		private void StartSelectMensActivity ()
		{
			var selectFirstMenstruationIntent = new Intent (this , typeof (SelectFirstMenstruationActivity));
			StartActivity (selectFirstMenstruationIntent);
		}
	}
}
