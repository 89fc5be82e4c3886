// Stand-in for Android.Widget.TextView (Mono.Android): its text, which tells its watchers of each change.
using Android.Content;
using Android.Host;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    public class TextView : View
    {
        readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
        string text = "";
        float textSize = 14 * AndroidHost.Current.Resources.DisplayMetrics.Density;
        ICharSequence? formatted;

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public event EventHandler<AfterTextChangedEventArgs>? AfterTextChanged;

        public virtual string Text
        {
            get => text;
            set => Change(value ?? "", null);
        }

        public virtual ICharSequence? TextFormatted
        {
            get => formatted ?? new Java.Lang.String(text);
            set => Change(value?.ToString() ?? "", value);
        }

        public virtual IMovementMethod? MovementMethod { get; set; }

        // In pixels; set in sp, as setTextSize(float) takes it.
        public virtual float TextSize
        {
            get => textSize;
            // Scales by Density here; Android converts sp with the scaled density, which also
            // carries the user's font scale.
            set => textSize = value * AndroidHost.Current.Resources.DisplayMetrics.Density;
        }

        internal string? Hint { get; set; }

        public void SetText(ICharSequence? text, BufferType type)
        {
            // The buffer type is ignored here; Android uses it to store the text as spannable or
            // editable.
            TextFormatted = text;
        }

        public void SetText(string? text, BufferType type)
        {
            Text = text ?? "";
        }

        public void SetText(int resid)
        {
            Text = Context.GetString(resid);
        }

        public virtual void AddTextChangedListener(ITextWatcher watcher)
        {
            watchers.Add(watcher);
        }

        // A tap on linked text reaches the first clickable span when the text lets links move.
        internal bool ClickSpan()
        {
            if (MovementMethod is not LinkMovementMethod || formatted is not SpannableStringInternal spanned)
            {
                return false;
            }
            var span = spanned.Spans.Select(s => s.What).OfType<Android.Text.Style.ClickableSpan>().FirstOrDefault();
            span?.OnClick(this);
            return span != null;
        }

        internal override void Apply(XmlAttributeSet attrs)
        {
            base.Apply(attrs);
            text = attrs["text"] ?? "";
            Hint = attrs["hint"];
            if (attrs["textSize"] is string size)
            {
                textSize = Dimension(size);
            }
        }

        void Change(string value, ICharSequence? spanned)
        {
            string old = text;
            foreach (var watcher in watchers.ToArray())
            {
                watcher.BeforeTextChanged(new Java.Lang.String(old), 0, old.Length, value.Length);
            }
            text = value;
            formatted = spanned;
            foreach (var watcher in watchers.ToArray())
            {
                watcher.OnTextChanged(TextFormatted, 0, old.Length, value.Length);
            }
            var editable = new SpannableStringBuilder(value);
            foreach (var watcher in watchers.ToArray())
            {
                watcher.AfterTextChanged(editable);
            }
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(editable));
        }

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2
        }
    }
}
