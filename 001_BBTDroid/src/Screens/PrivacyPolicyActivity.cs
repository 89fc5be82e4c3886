/*
 * Portrait-only screen that fills the shared normal_content layout with the privacy policy string
 * resource. It closes itself when the action bar's home logo is tapped.
 */
using System;

using Android.App;
using Android.Text.Method;
using Android.Views;
using Android.Widget;

namespace BBT.Droid.Screens
{
    /// <summary>
    /// 画面フォーマット
    /// </summary>
    [Activity(Name="bbt.droid.PrivacyPolicyActivity", ScreenOrientation=Android.Content.PM.ScreenOrientation.Portrait,ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden, Theme = "@style/CustomActivityTheme")]
    public class PrivacyPolicyActivity : BaseActivity
    {
        /// <summary>
        /// 生成処理
        /// </summary>
        /// <param name="savedInstanceState"></param>
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.normal_content);

            this.Title = this.GetString(Resource.String.StringPrivacyPolicy);

            // The up arrow is hidden but the home button stays enabled. Tapping the logo therefore
            // still delivers Android.Resource.Id.Home to OnOptionsItemSelected.
            this.ActionBar.SetDisplayHomeAsUpEnabled(false);
            this.ActionBar.SetDisplayShowHomeEnabled(true);
            this.ActionBar.SetDisplayUseLogoEnabled(true);
            this.ActionBar.SetHomeButtonEnabled(true);
            this.ActionBar.SetLogo(Resource.Drawable.header_left_app_icom);

            var textView = FindViewById<TextView>(Resource.Id.normal_content_backbroundView);
            // Makes link spans in the policy text respond to taps instead of being inert.
            textView.MovementMethod = LinkMovementMethod.Instance;
            textView.Text = this.GetString(Resource.String.PrivacyPolicy);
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
                // Finishing returns to whichever activity started this one. Returning true marks
                // the item as handled.
                this.Finish();
                return true;
            }
            else
            {
                return base.OnOptionsItemSelected(item);
            }
            
        }
    }
}
