using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace BBT.Droid
{
    /// <summary>
    /// 再ログインができない場合の案内文。閉じると再ログイン画面に戻る。
    /// </summary>
    [Activity(Name = "bbt.droid.NoticeForErrorActivity", Label = "@string/notice_for_error_title", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme")]
    public class NoticeForErrorActivity : BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.normal_content);

            // Enabling the up button makes Home reach OnOptionsItemSelected.
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);

            var textView = FindViewById<TextView>(Resource.Id.normal_content_backbroundView);
            textView.Text = GetString(Resource.String.notice_for_error_text);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Home only finishes this screen, so the screen below it shows again.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
