// Stand-in for Android.Widget.RadioGroup (Mono.Android): keeps one of its radio buttons checked.
using Android.Content;
using Android.Host;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context)
        {
        }

        public RadioGroup(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public event EventHandler<CheckedChangeEventArgs>? CheckedChange;

        public virtual int CheckedRadioButtonId { get; private set; } = -1;

        public override void AddView(View child)
        {
            base.AddView(child);
            if (child is RadioButton radio && radio.Checked)
            {
                ChildChecked(radio);
            }
            else if (child is RadioButton initial && initial.Id != -1 && initial.Id == CheckedRadioButtonId)
            {
                initial.Checked = true;
            }
        }

        internal void ChildChecked(CompoundButton button)
        {
            foreach (var other in Children.OfType<RadioButton>().Where(b => b != button))
            {
                other.Checked = false;
            }
            if (CheckedRadioButtonId != button.Id)
            {
                CheckedRadioButtonId = button.Id;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(button.Id));
            }
        }

        internal override void Apply(XmlAttributeSet attrs)
        {
            base.Apply(attrs);
            if (attrs["checkedButton"] is string id)
            {
                CheckedRadioButtonId = AndroidHost.Current.Resources.ViewId(id);
            }
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId)
            {
                CheckedId = checkedId;
            }

            public int CheckedId { get; }
        }
    }
}
