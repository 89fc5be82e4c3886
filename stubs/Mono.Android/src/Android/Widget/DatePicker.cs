// Stand-in for Android.Widget.DatePicker (Mono.Android): the date it shows, months counted from 0; the host's type command sets it.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class DatePicker : FrameLayout
    {
        DateTime date = DateTime.Today;

        public DatePicker(Context context) : base(context)
        {
        }

        public DatePicker(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
        }

        public virtual int Year => date.Year;

        public virtual int Month => date.Month - 1;

        public virtual int DayOfMonth => date.Day;

        public virtual void UpdateDate(int year, int month, int dayOfMonth)
        {
            date = new DateTime(year, month + 1, dayOfMonth);
        }
    }
}
