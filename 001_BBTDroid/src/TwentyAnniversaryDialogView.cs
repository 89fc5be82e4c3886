/*
 * Untitled dialog with a transparent background and two buttons. One just dismisses it; the other
 * opens a fixed web address through an ActionView intent and then dismisses it.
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
using BBT.Droid;
using Android.Net;

namespace BBT.Droid
{
    /// <summary>
    /// 20周年ダイアログ
    /// </summary>
    public class TwentyAnniversaryDialogView : Dialog
    {
        public TwentyAnniversaryDialogView(Context context) : base(context)
        {
            this.context = context;
        }

        /// <summary>
        /// Kept from the constructor so the button handler can start the viewing activity from the
        /// caller's context.
        /// </summary>
        Context context;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.RequestWindowFeature((int)WindowFeatures.NoTitle);
            Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            //デフォルトタッチを本層は、キャンセルされないようにする。
            this.SetCanceledOnTouchOutside(false);

            //レイアウトID設定
            this.SetContentView(Resource.Layout.TwentyAnniversaryView);

            this.FindViewById(Resource.Id.TwentyAnniversaryView_CloseButton).Click += (a, b) =>
              {
                  this.Dismiss();
              };

            this.FindViewById(Resource.Id.TwentyAnniversaryView_GoURLButton).Click += (a, b) =>
            {
                // ActionView lets the system choose the app that handles the web address.
                var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://sp.brand-site.example/brand"));
                // Started before Dismiss, so the launch request is made while the dialog is still
                // open.
                context.StartActivity(intent);
                this.Dismiss();
            };
        }

    }
}
