// Stand-in for Android.App.TimePickerDialog (Mono.Android): shows the time as its message; the host's "time HH:mm" sets it, OK reports it.
using System.Globalization;
using Android.Content;

namespace Android.App
{
    public class TimePickerDialog : AlertDialog
    {
        int hourOfDay;
        int minute;

        /// <summary>
        /// is24HourView is ignored, and the time always shows as 24-hour HH:mm, unlike Android,
        /// whose picker follows the flag.
        /// </summary>
        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs>? callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            SetTime(hourOfDay, minute);
            SetButton("OK", (s, e) => callBack?.Invoke(this, new TimeSetEventArgs(this.hourOfDay, this.minute)));
        }

        internal void SetTime(int hourOfDay, int minute)
        {
            this.hourOfDay = hourOfDay;
            this.minute = minute;
            SetMessage(string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}", hourOfDay, minute));
        }

        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute)
            {
                HourOfDay = hourOfDay;
                Minute = minute;
            }

            public int HourOfDay { get; }

            public int Minute { get; }
        }
    }
}
