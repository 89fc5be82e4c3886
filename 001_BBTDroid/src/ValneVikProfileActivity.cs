using Android.App;
using Android.Content.PM;

namespace BBT.Droid
{
    /// <summary>
    /// GAで「設定_ルナルナIDプロフィール」として計測されるプロフィール画面。中身は ProfileActivity と同じ。
    /// </summary>
    [Activity(Name = "bbt.droid.ValneVikProfileActivity", Label = "@string/valnevik_category_profile_edit", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme")]
    public class ValneVikProfileActivity : ProfileActivity
    {
    }
}
