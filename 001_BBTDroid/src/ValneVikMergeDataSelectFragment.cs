using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using BBTCore;
using Fragment = Android.App.Fragment;

namespace BBT.Droid
{
    /// <summary>
    /// Side-by-side list of one data type: the app's records on the left, the linked service's on
    /// the right, one row per date, newest first. Conditions and comments have a detail pop-up,
    /// so only their dates raise TapAppDataView / TapValneVikDataView with the tapped date.
    /// </summary>
    public class ValneVikMergeDataSelectFragment : Fragment
    {
        public event EventHandler<DateEventArgs> TapAppDataView;
        public event EventHandler<DateEventArgs> TapValneVikDataView;

        private LinearLayout listLayout;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.valnevik_merge_data_select_fragment, container, false);
            listLayout = view.FindViewById<LinearLayout>(Resource.Id.valnevikmergedata_select_list);
            return view;
        }

        /// <summary>
        /// Records with a value (body temperature): each shows as its date and value.
        /// </summary>
        public void SetDisplayData(ValneVikMergeDataType dataType, Dictionary<DateTime, string> appData, Dictionary<DateTime, string> valneVikData)
        {
            bool canTap = dataType == ValneVikMergeDataType.Condition || dataType == ValneVikMergeDataType.Comment;
            foreach (var date in appData.Keys.Union(valneVikData.Keys).OrderByDescending(d => d))
            {
                var row = LayoutInflater.From(Activity).Inflate(Resource.Layout.valnevik_merge_data_select_row, listLayout, false);

                var appCell = row.FindViewById<TextView>(Resource.Id.valnevikmergedata_select_row_app);
                appCell.Text = CellText(date, appData);
                if (canTap && appData.ContainsKey(date))
                {
                    appCell.Click += (sender, e) => TapAppDataView?.Invoke(this, new DateEventArgs { DraftDate = date });
                }

                var valneVikCell = row.FindViewById<TextView>(Resource.Id.valnevikmergedata_select_row_valnevik);
                valneVikCell.Text = CellText(date, valneVikData);
                if (canTap && valneVikData.ContainsKey(date))
                {
                    valneVikCell.Click += (sender, e) => TapValneVikDataView?.Invoke(this, new DateEventArgs { DraftDate = date });
                }

                listLayout.AddView(row);
            }
        }

        /// <summary>
        /// Records without a value: each shows as its date.
        /// </summary>
        public void SetDisplayData(ValneVikMergeDataType dataType, List<DateTime> appDates, List<DateTime> valneVikDates)
        {
            SetDisplayData(dataType, ToDisplayData(appDates), ToDisplayData(valneVikDates));
        }

        private static Dictionary<DateTime, string> ToDisplayData(List<DateTime> dates)
        {
            return dates.Distinct().ToDictionary(date => date, date => "");
        }

        private static string CellText(DateTime date, Dictionary<DateTime, string> data)
        {
            string value;
            if (!data.TryGetValue(date, out value))
            {
                return "";
            }
            return (DateUtils.StringFromDate(date) + " " + value).Trim();
        }
    }
}
