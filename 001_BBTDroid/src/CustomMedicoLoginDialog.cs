using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;

namespace BBT.Droid
{
    /// <summary>
    /// Pop-up of the hospital pages for logged-out users: explains that the service needs an ID
    /// and offers to create one (ClickPositive), to log in (ClickNegative) or to close
    /// (ClickClose). The handlers remove the dialog.
    /// </summary>
    public class CustomMedicoLoginDialog : Dialog
    {
        public event EventHandler ClickPositive;
        public event EventHandler ClickNegative;
        public event EventHandler ClickClose;

        public CustomMedicoLoginDialog(Context context) : base(context)
        {
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.RequestWindowFeature((int)WindowFeatures.NoTitle);
            Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            this.SetCanceledOnTouchOutside(false);
            this.SetContentView(Resource.Layout.custom_medico_login_dialog);

            this.FindViewById(Resource.Id.medico_login_dialog_register).Click += (sender, e) => ClickPositive?.Invoke(this, e);
            this.FindViewById(Resource.Id.medico_login_dialog_login).Click += (sender, e) => ClickNegative?.Invoke(this, e);
            this.FindViewById(Resource.Id.medico_login_dialog_close).Click += (sender, e) => ClickClose?.Invoke(this, e);
        }
    }
}
