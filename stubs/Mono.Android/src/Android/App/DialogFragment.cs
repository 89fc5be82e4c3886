// Stand-in for Android.App.DialogFragment (Mono.Android): a fragment shown as the dialog it makes.
using Android.OS;

namespace Android.App
{
    public class DialogFragment : Fragment
    {
        FragmentManager? manager;
        bool cancelable = true;

        public Dialog? Dialog { get; private set; }

        // Passed on to the dialog once it is made, over what OnCreateDialog set, as Android does.
        public bool Cancelable
        {
            get => cancelable;
            set
            {
                cancelable = value;
                Dialog?.SetCancelable(value);
            }
        }

        public virtual void Show(FragmentManager manager, string? tag)
        {
            this.manager = manager;
            manager.Add(this, tag);
            OnCreate(null);
            Dialog = OnCreateDialog(null);
            Dialog.SetCancelable(cancelable);
            var view = OnCreateView(Activity.LayoutInflater, null, null);
            if (view != null)
            {
                View = view;
                Dialog.SetContent(view);
                OnViewCreated(view, null);
            }
            Dialog.Show();
        }

        public virtual void Dismiss()
        {
            Dialog?.Dismiss();
            manager?.Remove(this);
        }

        public virtual Dialog OnCreateDialog(Bundle? savedInstanceState)
        {
            return new Dialog(Activity);
        }
    }
}
