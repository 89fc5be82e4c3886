using Android.Content;
using Android.Util;
using Android.Widget;

namespace BBT.Droid
{
    /// <summary>
    /// Checkable button used in layouts. A tap does not flip the check: Checked shows a state the
    /// code sets, and the tap is left to the Click handlers.
    /// </summary>
    public class CustomCompoundButton : CompoundButton
    {
        public CustomCompoundButton(Context context) : base(context)
        {
        }

        public CustomCompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override void Toggle()
        {
        }
    }
}
