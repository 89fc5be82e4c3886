/*
 * Version-up notice dialog: callers set Title, Message and an optional Detail, then show it.
 * OnCreate loads the layout, copies those values into its text views and logs an analytics event.
 * Detail is parsed as HTML. The OK button logs a second event before dismissing.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Android.Graphics;

using Android.Graphics.Drawables;
using Java.Security;

using Java.Lang;

namespace BBT.Droid
{
    /// <summary>
    /// バージョンアップお知らせ画面
    /// </summary>
    public class VersionUpView : Dialog
    {
        public VersionUpView(Context context) : base(context)
        {
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.RequestWindowFeature((int)WindowFeatures.NoTitle);
            Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            //デフォルトタッチを本層は、キャンセルされないようにする。
            this.SetCanceledOnTouchOutside(false);
            //レイアウトID設定
            this.SetContentView(Resource.Layout.VersionUpView);
            // プロパティによって、メッセージなどを設定
            this.InitializeView();

            GATrackEvent("ホーム", "ポップアップ", "バージョンアップお知らせポップアップ表示");
        }

        /// <summary>
        /// These are read only once, inside OnCreate, so they must be assigned before the dialog is
        /// first shown. Later changes are not reflected.
        /// </summary>
        public string Title { get; set; }
        public string Message { get; set; }
        public string Detail { get; set; }
        private void InitializeView()
        {
            var titleView = (TextView)this.FindViewById(Resource.Id.versionUpViewTitle);
            var messageViw = (TextView)this.FindViewById(Resource.Id.versionUpViewMessage);

            var detailViw = this.FindViewById<TextView>(Resource.Id.versionUpViewDetail);

            titleView.Text = this.Title;
            messageViw.Text = this.Message;
            // With a null or empty Detail, the detail view keeps whatever text the layout defines.
            if (!System.String.IsNullOrEmpty(this.Detail))
            {
                // The flags overload of FromHtml only exists from Android N. ModeLegacy keeps
                // parsing close to the older single-argument form used below that version.
                if (Build.VERSION.SdkInt < BuildVersionCodes.N)
                {
                    detailViw.TextFormatted = global::Android.Text.Html.FromHtml(this.Detail);
                    
                }
                else
                {
                    detailViw.TextFormatted = global::Android.Text.Html.FromHtml(this.Detail, global::Android.Text.FromHtmlOptions.ModeLegacy);
                }
            }

            //OKボタンをタップ
            var okBtn = (Button)this.FindViewById(Resource.Id.okView);
            okBtn.Click += (sender, e) => 
            {
                GATrackEvent("ホーム", "クリック", "バージョンアップお知らせポップアップ_閉じる");
                this.Dismiss();
            };
        }

        /// <summary>
        /// Wraps the shared GAManager instance for this dialog's context. Count defaults to 1.
        /// </summary>
        private void GATrackEvent(string category, string action, string label, int count = 1)
        {
            GAManager.GetInstance(this.Context).TrackEvent(category, action, label, count);
        }
    }
}
