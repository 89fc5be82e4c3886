/*
 * Shows an untitled dialog with a transparent background and a fixed profile-info layout. Taps on
 * its one button are passed to the ClickClose event rather than closing the dialog.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace BBT.Droid
{
    public class ProfileInfoQuestionDialog : Dialog
    {
        /// <summary>
        /// Raised with the button as sender. Nothing here calls Dismiss, so subscribers decide
        /// whether and when the dialog closes.
        /// </summary>
        public event EventHandler<EventArgs> ClickClose;

        public ProfileInfoQuestionDialog(Context context) : base(context)
        {
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Must come before SetContentView, because Android only accepts window feature
            // requests before content is added.
            this.RequestWindowFeature((int)WindowFeatures.NoTitle);
            Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            //デフォルトタッチを本層は、キャンセルされないようにする。
            this.SetCanceledOnTouchOutside(false);

            this.SetContentView(Resource.Layout.custom_alert_dialog_profile_info_question);
            var closeButton = this.FindViewById(Resource.Id.custom_alert_dialog_profile_info_question_button) as Button;
            closeButton.Click += OnClickClose;
        }

        /// <summary>
        /// OKボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClickClose(object sender, EventArgs e)
        {
            this.ClickClose(sender, e);
        }    
    }
}
