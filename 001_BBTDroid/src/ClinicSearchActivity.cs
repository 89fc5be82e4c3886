/*
 * Shows the clinic search page, using MedicoActivity's setup with Const.MedicoSearchreservationUrl
 * as the page. Its static IsValidActivity hides the base one, so the flag set through
 * SetIsValidActivity is kept for this screen separately.
 */
using Android.App;
using Android.Content.PM;
using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// クリニック検索。病院受診と同じ作りで、クリニック検索ページを表示する。
    /// </summary>
    [Activity(Name = "bbt.droid.ClinicSearchActivity", Label = "@string/clinic_search_title", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme")]
    public class ClinicSearchActivity : MedicoActivity
    {
        public static new bool IsValidActivity { get; private set; }

        protected override string GetPageUrl()
        {
            return Const.MedicoSearchreservationUrl;
        }

        protected override void SetIsValidActivity(bool isValid)
        {
            IsValidActivity = isValid;
        }
    }
}
