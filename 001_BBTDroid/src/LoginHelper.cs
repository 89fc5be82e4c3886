/*
 * Logs the user out by setting the app's logged-out flag, deleting the local database file, the
 * client token, the UID and the charge status values, creating a temporary UID if none is stored,
 * and clearing WebView cookies. Clearing cookies keeps one cookie alive. Before removing all
 * cookies it reads the cookie string for the configured garnolia_id_site_url and picks out the
 * TwoFactorLogin entry. The removal callback then writes that entry back once removal completes.
 * CleanAppData runs the full logout and then clears shared preferences.
 */
using System;
using System.Linq;
using Android.Content;
using BBTCore;
using Android.Webkit;

namespace BBT.Droid
{
	public class LoginHelper
	{

		/// <summary>
		/// Compared case-insensitively with each cookie name, so "twofactorlogin=..." also matches.
		/// </summary>
		private const string TWO_FACTOR_LOGIN_COOKIE_KEY = "TwoFactorLogin";

		public static void Logout(Context context)
		{
			// After this line, every later call, including the cookie callback that stores the
			// context, receives the application context rather than the caller's.
			context = context.ApplicationContext;

			//ログイン状態をfalseにする
			SharedPreferencesManager.SaveCompleteLogoutInApp(context, true);
			//ローカルデータベースを削除
			FileUtils.DeleteFile(BBTCore.BbtMasterDatabase.DatabaseFilePath);
			//ValneVikから取得したトークンを削除
			SharedPreferencesManager.DeleteClientToken(context);
			//UIDを削除
			SharedPreferencesManager.DeleteUid(context);

			//課金ステータス・課金形態
			SharedPreferencesManager.SetLunaChargeStatus(context, "");
			// Charge status, charge type and last-checked date are reset to empty strings rather
			// than deleted.
			SharedPreferencesManager.SetLunaChargeType(context, "");
			//最終日付確認
			SharedPreferencesManager.SetLunaChargeStatusLastCheckedDate(context, "");

			//TMPID確認
			if (SharedPreferencesManager.GetTemporaryUid(context) == null)
			{
				// A temporary UID is generated only when none is stored; an existing one survives
				// logout unchanged.
				SharedPreferencesManager.SaveTemporaryUid(context, TemporaryUidCreateUtils.TemporaryUidCode());
			}

			// loginから読み込んだクッキーを削除
			ClearCookies(context);
		}

		public static void ClearCookies(Context context)
		{
			// The backup must be read before RemoveAllCookies runs, or the TwoFactorLogin cookie
			// would already be gone.
			var twoFactorLoginCookie = BackupGarnoLiaIdTwoFactorLoginCookie(context);
			
			var cookieManager = CookieManager.Instance;
			cookieManager.SetAcceptCookie(true);
			// RemoveAllCookies completes asynchronously, so the restore runs inside the callback;
			// setting the cookie right after this call could let the removal wipe it again.
			cookieManager.RemoveAllCookies(new RemovedCookiesCallback(context, twoFactorLoginCookie));
			cookieManager.Flush();
		}

		public static void CleanAppData(Context context)
		{
			// Logout runs before the preferences are cleared.
			Logout(context);
			SharedPreferencesManager.ClearSharedPreferences(context);
		}

		/// <summary>
		/// Receives the removal result but ignores it; the backed-up cookie is restored whether or
		/// not anything was removed.
		/// </summary>
		private class RemovedCookiesCallback : Java.Lang.Object, IValueCallback
		{
			
			private Context context;
			private string backupCookie;
			
			public RemovedCookiesCallback(Context context, string backupCookie)
			{
				this.context = context;
				this.backupCookie = backupCookie;
			}
			
			public void OnReceiveValue(Java.Lang.Object value)
			{
				RestoreGarnoLiaIdTwoFactorLoginCookie(context, backupCookie);
			}
		}
		
		/// <summary>
		/// Returns the first TwoFactorLogin entry as trimmed name=value text, or null when the site
		/// has no cookies or none matches. Example: "a=1; TwoFactorLogin=xyz; b=2" splits on ";"
		/// into " TwoFactorLogin=xyz", whose trimmed key matches, giving "TwoFactorLogin=xyz".
		/// </summary>
		private static string BackupGarnoLiaIdTwoFactorLoginCookie(Context context)
		{
			string garnoliaSite = Settings.GetStringConfiguration(context, "garnolia_id_site_url");
			string currentCookie = CookieManager.Instance.GetCookie(garnoliaSite);
			// Logs only whether cookies exist, never their values.
			Console.WriteLine("Logout->ClearCookie->Backup GarnoliaAuth Cookies-> " + (currentCookie != null ? "present" : "none"));
			if (currentCookie == null)
			{
				return null;
			}
			string[] cookieArray = currentCookie.Split(";");
			foreach (string cookie in cookieArray)
			{
				string cookieKey = cookie.Split("=").FirstOrDefault()?.Trim();
				if (cookieKey != null && cookieKey.ToLower().Equals(TWO_FACTOR_LOGIN_COOKIE_KEY.ToLower()))
				{
					Console.WriteLine("Logout->ClearCookie->Have found TwoFactorLogin cookie");
					return cookie.Trim();
				}
			}

			return null;
		}

		/// <summary>
		/// Null means nothing was backed up, so nothing is set. GetCookie yields only name=value
		/// pairs, so the restored cookie carries no attributes of the original, such as its expiry
		/// or path.
		/// </summary>
		private static void RestoreGarnoLiaIdTwoFactorLoginCookie(Context context, string twoFactorLoginCookie)
		{
			if (twoFactorLoginCookie == null)
			{
				return;
			}
			
			string garnoliaSite = Settings.GetStringConfiguration(context, "garnolia_id_site_url");
			var cookieManager = CookieManager.Instance;
			cookieManager.SetAcceptCookie(true);
			cookieManager.SetCookie(garnoliaSite, twoFactorLoginCookie);
			cookieManager.Flush();
			// Read back only for the log line.
			string nowCookie = CookieManager.Instance.GetCookie(garnoliaSite);
			Console.WriteLine("Logout->ClearCookie->Restore finish GarnoliaAuth Cookies-> " + (nowCookie != null ? "present" : "none"));
		}
	}
}
