// Stand-in for Android.App.Dialog (Mono.Android): a window over its activity; the host shows the open ones on its screen.
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Dialog : Java.Lang.Object
    {
        bool created;

        public Dialog(Context context)
        {
            Context = context;
        }

        public event EventHandler? CancelEvent;

        public virtual Context Context { get; }

        public virtual Window Window { get; } = new Window();

        public virtual bool IsShowing { get; private set; }

        internal bool Cancelable { get; private set; } = true;

        internal string? Title { get; private set; }

        internal FrameLayout? Content { get; private set; }

        public virtual void SetContentView(int layoutResID)
        {
            Content = new FrameLayout(Context) { LayoutParameters = new ViewGroup.LayoutParams(-1, -2) };
            LayoutInflater.From(Context).Inflate(layoutResID, Content, true);
        }

        internal void SetContent(View view)
        {
            Content = new FrameLayout(Context) { LayoutParameters = new ViewGroup.LayoutParams(-1, -2) };
            Content.AddView(view);
        }

        public virtual void SetTitle(string? title)
        {
            Title = title;
        }

        public virtual void SetCancelable(bool flag)
        {
            Cancelable = flag;
        }

        /// <summary>
        /// The flag is dropped here, unlike Android, where passing true makes a touch outside the
        /// dialog's window cancel it.
        /// </summary>
        public virtual void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        public virtual bool RequestWindowFeature(int featureId)
        {
            return Window.RequestFeature((WindowFeatures)featureId);
        }

        public virtual T? FindViewById<T>(int id) where T : View
        {
            return (T?)FindViewById(id);
        }

        public virtual View? FindViewById(int id)
        {
            return Content?.FindViewById(id);
        }

        public virtual void Show()
        {
            if (!created)
            {
                created = true;
                OnCreate(null);
            }
            if (!IsShowing)
            {
                IsShowing = true;
                AndroidHost.Current.ShowDialog(this);
            }
        }

        public virtual void Dismiss()
        {
            if (IsShowing)
            {
                IsShowing = false;
                AndroidHost.Current.HideDialog(this);
            }
        }

        // Back on a cancelable dialog: the cancel listener runs, then the dialog goes.
        internal void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        protected internal virtual void OnCreate(Bundle? savedInstanceState)
        {
        }
    }
}
