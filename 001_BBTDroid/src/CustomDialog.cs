using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace BBT.Droid
{
    /// <summary>
    /// The app's standard alert: title, message and up to two buttons. The texts are read once in
    /// OnCreate, so they must be set before Show; an unset title or button text hides that view.
    /// A button tap only raises its event, the handler dismisses the dialog. Back and outside taps
    /// cancel it as any Dialog, which raises the inherited CancelEvent.
    /// </summary>
    public class CustomDialog : Dialog
    {
        public event EventHandler ClickPositive;
        public event EventHandler ClickNegative;

        public string Title { get; set; }
        public string Text { get; set; }
        public string PositiveText { get; set; }
        public string NegativeText { get; set; }

        /// <summary>
        /// Title text size in sp; 0 keeps the layout's size.
        /// </summary>
        public int TitleSize { get; set; }

        public CustomDialog(Context context) : base(context)
        {
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.RequestWindowFeature((int)WindowFeatures.NoTitle);
            Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            this.SetContentView(Resource.Layout.custom_dialog);

            var titleView = this.FindViewById<TextView>(Resource.Id.custom_dialog_title);
            titleView.Text = Title;
            titleView.Visibility = string.IsNullOrEmpty(Title) ? ViewStates.Gone : ViewStates.Visible;
            if (TitleSize > 0)
            {
                titleView.TextSize = TitleSize;
            }

            this.FindViewById<TextView>(Resource.Id.custom_dialog_text).Text = Text;

            var positiveButton = this.FindViewById<Button>(Resource.Id.custom_dialog_positive);
            positiveButton.Text = PositiveText;
            positiveButton.Visibility = string.IsNullOrEmpty(PositiveText) ? ViewStates.Gone : ViewStates.Visible;
            positiveButton.Click += (sender, e) => ClickPositive?.Invoke(this, e);

            var negativeButton = this.FindViewById<Button>(Resource.Id.custom_dialog_negative);
            negativeButton.Text = NegativeText;
            negativeButton.Visibility = string.IsNullOrEmpty(NegativeText) ? ViewStates.Gone : ViewStates.Visible;
            negativeButton.Click += (sender, e) => ClickNegative?.Invoke(this, e);
        }
    }
}
