/*
 * Shows a static explanation screen with the logo in the action bar. Leaving through the home icon
 * or through back logs the same analytics event before the screen closes.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace BBT.Droid
{
    [Android.App.Activity(ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation, Label = "@string/introduction_about_lunaid_title", Theme = "@style/CustomActivityTheme", Name = "bbt.Droid.IntroductionAboutLunaIDActivity")]
    public class IntroductionAboutLunaIDActivity : BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            //Create your application here
            SetContentView(Resource.Layout.introduction_about_lunaid);

            //ActionBar全体を表示しないように設定する
            ActionBar.SetDisplayHomeAsUpEnabled(false);        //左上にActivity階層を表す<をつける機能を表示
            ActionBar.SetDisplayShowHomeEnabled(true);          //action barにデフォルトのアプリアイコンを表示
            ActionBar.SetDisplayUseLogoEnabled(true);           //action barにdrawableで指定した品をアイコンとして使う
            ActionBar.SetHomeButtonEnabled(true);               //左上のアイコンをボタンにする
            ActionBar.SetLogo(Resource.Drawable.logo);
        }

        //戻るボタンをクリックして
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home) //left-top-backを押したら
            {
                GATrackEvent("前の画面へ戻る", "クリック", "初回フロー_はじめて設定完了", 1);
                Finish();
            }

            // Every menu item returns true, so items other than the home icon are consumed without
            // reaching the base class.
            return true;
        }

        public override void OnBackPressed()
        {
            GATrackEvent("前の画面へ戻る", "クリック", "初回フロー_はじめて設定完了", 1);
            base.OnBackPressed();
        }
    }
}
