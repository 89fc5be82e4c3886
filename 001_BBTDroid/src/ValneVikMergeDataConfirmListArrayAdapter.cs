/*
 * Backs the merge confirmation list in one of two modes chosen by dataType. For Menstruation, rows
 * come from dataList by position and are titled by relative order. For every other type, rows come
 * from dateList and each row's record is looked up in dataList by date, which may find nothing.
 * SetContent shows a per-type indicator, either a date range, a temperature or an icon, or hides
 * it. Tapping a non-menstruation row parses the date back from the row's text and raises
 * ContentClicked with it. Rows alternate two background colors.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using BBTCore;
using Android.Graphics;

namespace BBT.Droid
{
    public class ValneVikMergeDataConfirmListArrayAdapter : BaseAdapter<DateTime>
    {
        /// <summary>
        /// The sender is the tapped row view; the args carry the date parsed from that row.
        /// </summary>
        public event EventHandler<DateEventArgs> ContentClicked;

        private Context context;
        private ValneVikMergeDataType dataType;
        /// <summary>
        /// Drives the row count and order for every type except Menstruation.
        /// </summary>
        private List<DateTime> dateList;
        /// <summary>
        /// Drives the rows for Menstruation; for other types it is only searched by date.
        /// </summary>
        private List<LocalMasterBase> dataList;

		/// <summary>
		/// The setter only swaps the reference. Count and GetView read the current list on their
		/// next call.
		/// </summary>
		public List<DateTime> DateList
		{
			get => dateList;
			set => dateList = value;
		}

		public List<LocalMasterBase> DataList
		{
		    get => dataList;
		    set => dataList = value;
		}

        public ValneVikMergeDataConfirmListArrayAdapter(Context context, ValneVikMergeDataType dataType, List<DateTime> dateList, List<LocalMasterBase> dataList)
        {
            this.context = context;
            this.dataType = dataType;
            this.dateList = dateList;
            this.dataList = dataList;
        }

        public override int Count
        {
            get
			{
			    // Row count follows the list that drives the current mode.
			    return dataType != ValneVikMergeDataType.Menstruation ? dateList.Count : dataList.Count;
            }
        }

        public override DateTime this[int index]
        {
            get
			{
			    // For Menstruation every index returns DateTime.Today, not a value taken from
			    // either list.
			    return dataType != ValneVikMergeDataType.Menstruation ? dateList[index] : DateTime.Today;
            }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                // The click handler is attached once, when the view is first inflated. It reads
                // the date text at click time, so a recycled row reports the date it currently
                // shows.
                convertView = LayoutInflater.From(context).Inflate(Resource.Layout.ValneVikMergeDataConfirmRow, parent, false);
                var rowContent = convertView.FindViewById<LinearLayout>(Resource.Id.valnevik_merge_confirm_row_content);
                if (rowContent is not null)
                {
                    rowContent.Click += (s, e) =>
                    {
                        // For menstruation rows the text is "前回" and the like rather than a date,
                        // and the screen has no dialog for them, so they raise nothing.
                        if (dataType == ValneVikMergeDataType.Menstruation)
                        {
                            return;
                        }
                        // This works only while DateFromString reads back the format
                        // StringFromDate wrote in SetTimesDateText.
                        DateTime selectedDate = DateUtils.DateFromString(convertView.FindViewById<TextView>(Resource.Id.valnevik_merge_confirm_row_date).Text);
                        ContentClicked(convertView, new DateEventArgs() { DraftDate = selectedDate });
                    };
                }
            }

            SetTimesDateText(position, convertView);
            SetContent(position, convertView);

            // Even positions get light gray and odd positions white. The color is set on every
            // bind because recycled views keep their old color.
            Color color = (position % 2 == 0 ? Color.Argb(0xFF, 0xF4, 0xF4, 0xF4) : Color.Argb(0xFF, 0xFF, 0xFF, 0xFF));
            convertView.SetBackgroundColor(color);

            return convertView;
        }

        private void SetTimesDateText(int position, View convertView)
        {
            TextView timesDateTextView = convertView.FindViewById<TextView>(Resource.Id.valnevik_merge_confirm_row_date);
            if (dataType == ValneVikMergeDataType.Menstruation)
            {
                // Position 0 is the first record, so it is shifted to 1: position 3 gives 4 and
                // "4回前".
                timesDateTextView.Text = GetMenstruationTimesText(position + 1);
            }
            else
            {
                timesDateTextView.Text = DateUtils.StringFromDate(dateList[position]);
            }
        }

        /// <summary>
        /// 1 gives "前回", 2 gives "前々回", and any other number is formatted, so 5 gives "5回前".
        /// </summary>
        private string GetMenstruationTimesText(int numberOfData)
        {
            switch (numberOfData)
            {
                case 1:
                    return "前回";
                case 2:
                    return "前々回";
                default:
                    return string.Format("{0}回前", numberOfData);
            }
        }

        /// <summary>
        /// Casts the row's record to the type for dataType. Each branch sets its view Visible or
        /// Invisible explicitly, because a recycled row may still show another row's indicator. A
        /// missing record, or one with nothing to show, hides the indicator.
        /// </summary>
        private void SetContent(int position, View convertView)
        {
            switch (dataType)
            {
                case ValneVikMergeDataType.Menstruation:

                    MenstruationMaster mensturationMaster = (MenstruationMaster)GetContentEntity(position);
                    TextView menstruationTextView = convertView.FindViewById<TextView>(Resource.Id.valnevik_merge_confirm_row_menstruation);

                    if (mensturationMaster != null)
                    {
                        menstruationTextView.Visibility = ViewStates.Visible;
                        menstruationTextView.Text = ConvertMenstruationMasterToString(mensturationMaster);
                    }
                    else
                    {
                        menstruationTextView.Visibility = ViewStates.Invisible;
                    }
                    break;

                case ValneVikMergeDataType.Bbt:

                    BbtMaster bbtMaster = (BbtMaster)GetContentEntity(position);
                    TextView bbtTextView = convertView.FindViewById<TextView>(Resource.Id.valnevik_merge_confirm_row_bbt);

                    // A temperature of 0 counts as no reading. The "00.00" format pads, so 36.5
                    // shows "36.50℃" and 5.2 shows "05.20℃".
                    if (bbtMaster != null && bbtMaster.Bbt != 0)
                    {
                        bbtTextView.Visibility = ViewStates.Visible;
                        bbtTextView.Text = bbtMaster.Bbt.ToString("00.00") + "℃";
                    }
                    else
                    {
                        bbtTextView.Visibility = ViewStates.Invisible;
                    }
                    break;

                case ValneVikMergeDataType.Sex:

                    DailyPlanMaster dailyPlanMaster = (DailyPlanMaster)GetContentEntity(position);
                    LinearLayout sexImageView = convertView.FindViewById<LinearLayout>(Resource.Id.valnevik_merge_confirm_row_sex);

                    if (dailyPlanMaster != null && dailyPlanMaster.Sex)
                    {
                        sexImageView.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        sexImageView.Visibility = ViewStates.Invisible;
                    }
                    break;

                case ValneVikMergeDataType.Condition:

                    DailyHealthMaster healthCare = (DailyHealthMaster)GetContentEntity(position);
                    LinearLayout healthEventImageView = convertView.FindViewById<LinearLayout>(Resource.Id.valnevik_merge_confirm_row_health_event);

                    // Any true flag, or any nonzero leukorrhea value, is enough to show the green
                    // indicator.
                    if (healthCare != null && (healthCare.Drink || healthCare.Medicine || healthCare.TimeShifted || healthCare.StayingUp
                        || healthCare.Ovulation || healthCare.AbnormalBlood || healthCare.AbdominalPain || healthCare.MenstrualPain
                        || healthCare.OvulationPain || healthCare.LeukorrheaColor != 0 || healthCare.LeukorrheaQuantity != 0
                        || healthCare.LeukorrheaViscosity != 0))
                    {
                        healthEventImageView.Visibility = ViewStates.Visible;
                        ImageView imageField = convertView.FindViewById<ImageView>(Resource.Id.valnevik_merge_confirm_row_image_field);
                        imageField.SetImageResource(Resource.Drawable.color_mode_green);
                    }
                    else
                    {
                        healthEventImageView.Visibility = ViewStates.Invisible;
                    }
                    break;

                case ValneVikMergeDataType.Comment:

                    DailyMemoMaster memo = (DailyMemoMaster)GetContentEntity(position);
                    // Comments reuse the health-event layout and image view that Condition uses,
                    // with blue instead of green.
                    LinearLayout inAppMemoImageView = convertView.FindViewById<LinearLayout>(Resource.Id.valnevik_merge_confirm_row_health_event);

                    if (memo != null && !string.IsNullOrEmpty(memo.Memo))
                    {
                        inAppMemoImageView.Visibility = ViewStates.Visible;
                        ImageView imageField = convertView.FindViewById<ImageView>(Resource.Id.valnevik_merge_confirm_row_image_field);
                        imageField.SetImageResource(Resource.Drawable.color_mode_blue);
                    }
                    else
                    {
                        inAppMemoImageView.Visibility = ViewStates.Invisible;
                    }
                    break;
            }
        }

        /// <summary>
        /// A record without an end date, marked by NullDate, shows only its start date; otherwise
        /// it shows "start〜end".
        /// </summary>
        private string ConvertMenstruationMasterToString(MenstruationMaster mm)
        {
            string dateString = DateUtils.StringFromDate(mm.Start);

            if (mm.End != DateUtils.NullDate)
            {
                dateString += "〜" + DateUtils.StringFromDate(mm.End);
            }

            return dateString;
        }

        /// <summary>
        /// For Menstruation it returns the record at that index. For other types it returns the
        /// first record whose GetDate equals the row date exactly, by DateTime equality including
        /// any time part, or null when none matches.
        /// </summary>
        private LocalMasterBase GetContentEntity(int position)
        {
            if (dataType == ValneVikMergeDataType.Menstruation)
            {
                return dataList[position];
            }
            else
            {
                DateTime date = dateList[position];
                return dataList.Find(e => e.GetDate() == date);
            }
        }
    }
}
