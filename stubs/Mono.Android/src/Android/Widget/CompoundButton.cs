// Stand-in for Android.Widget.CompoundButton (Mono.Android): a button that is checked or not; a tap toggles it.
using Android.Content;
using Android.Host;
using Android.Util;

namespace Android.Widget
{
    public abstract class CompoundButton : Button
    {
        bool isChecked;

        protected CompoundButton(Context context) : base(context)
        {
            Clickable = true;
        }

        protected CompoundButton(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
            Clickable = true;
        }

        public event EventHandler<CheckedChangeEventArgs>? CheckedChange;

        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                if (value && Parent is RadioGroup group)
                {
                    group.ChildChecked(this);
                }
            }
        }

        public virtual void Toggle()
        {
            Checked = !Checked;
        }

        internal override void Apply(XmlAttributeSet attrs)
        {
            base.Apply(attrs);
            isChecked = attrs["checked"] == "true";
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }
}
