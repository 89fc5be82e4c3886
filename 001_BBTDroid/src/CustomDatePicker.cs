using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace BBT.Droid
{
    /// <summary>
    /// Date-picker dialog. OK raises ClickPositive with the chosen date in DraftDate and cancel
    /// raises ClickNegative; neither closes the dialog, so a handler can keep it open for a
    /// rejected date. It opens on today unless UpdateDate set another date.
    /// </summary>
    public class CustomDatePicker : Dialog
    {
        public event EventHandler<DateEventArgs> ClickPositive;
        public event EventHandler ClickNegative;

        private DatePicker datePicker;
        private DateTime date = DateTime.Today;

        public CustomDatePicker(Context context) : base(context)
        {
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.RequestWindowFeature((int)WindowFeatures.NoTitle);
            this.SetContentView(Resource.Layout.custom_date_picker);

            datePicker = this.FindViewById<DatePicker>(Resource.Id.custom_date_picker_picker);
            UpdateDate(date);

            this.FindViewById<Button>(Resource.Id.custom_date_picker_positive).Click += (sender, e) =>
            {
                // DatePicker months start at 0.
                var args = new DateEventArgs
                {
                    DraftDate = new DateTime(datePicker.Year, datePicker.Month + 1, datePicker.DayOfMonth)
                };
                ClickPositive?.Invoke(this, args);
            };
            this.FindViewById<Button>(Resource.Id.custom_date_picker_negative).Click += (sender, e) => ClickNegative?.Invoke(this, e);
        }

        /// <summary>
        /// Before the first Show the picker does not exist yet; OnCreate applies the date then.
        /// </summary>
        public void UpdateDate(DateTime date)
        {
            this.date = date;
            datePicker?.UpdateDate(date.Year, date.Month - 1, date.Day);
        }
    }
}
