/*
 * Portrait-only screen, set up the same way as the privacy policy screen, that shows the terms of
 * service string resource in the normal_content layout. It closes when the action bar logo is
 * tapped.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Text.Method;
using Android.Views;
using Android.Widget;


namespace BBT.Droid.Screens
{
    /// <summary>
    /// Orientation and keyboard changes are declared as handled, so the activity is not recreated
    /// when they occur. The screen is also locked to portrait.
    /// </summary>
    [Activity(Name="bbt.droid.TermsOfServiceActivity", ScreenOrientation=Android.Content.PM.ScreenOrientation.Portrait,ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme")]
    public class TermsOfServiceActivity : BaseActivity
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.normal_content);

            this.Title = this.GetString(Resource.String.StringTermsofservice);

            // With the up arrow off but the home button enabled, the logo alone is the tap target
            // that reaches OnOptionsItemSelected as Home.
            this.ActionBar.SetDisplayHomeAsUpEnabled(false);
            this.ActionBar.SetDisplayShowHomeEnabled(true);
            this.ActionBar.SetDisplayUseLogoEnabled(true);
            this.ActionBar.SetHomeButtonEnabled(true);
            this.ActionBar.SetLogo(Resource.Drawable.header_left_app_icom);

            var textView = FindViewById<TextView>(Resource.Id.normal_content_backbroundView);
            // Lets any link spans inside the terms text open when tapped.
            textView.MovementMethod = LinkMovementMethod.Instance;
            textView.Text = this.GetString(Resource.String.TermsOfService);
        }

        /// <summary>
        /// オプション選択
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if(item.ItemId == Android.Resource.Id.Home)
            {
                // アクティビティの終了
                this.Finish();

                // 戻り値でtrueを設定すると、他のイベントが発火しなくなる。
                return true;
            }
            else
            {
                // 戻り値でtrueを設定すると、他のイベントが発火する。
                return base.OnOptionsItemSelected(item);
            }
        }
    }
}
