/*
 * Shows menstruation records in a list, each row with a relative title, a start–end date range and
 * the interval in parentheses. Rows reuse the recycled view when one is given, and each row's id
 * is its position.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using BBTCore;

namespace BBT.Droid
{
	public class MenstruationListArrayAdapter : BaseAdapter<MenstruationListDto>
	{
		Context context;

		/// <summary>
		/// Count, the indexer and GetView read this list directly on each call.
		/// </summary>
		public List<MenstruationListDto> menstruationList;
		/// <summary>
		/// Twelve labels, one for each position from 0 to 11.
		/// </summary>
		private string[] mensturationTitle = { "前回", "前々回", "3回前", "4回前", "5回前", "6回前", "7回前", "8回前", "9回前", "10回前", "11回前", "12回前" };

		public MenstruationListArrayAdapter(Context context, List<MenstruationListDto> menstruationList)
		{
			this.context = context;
			this.menstruationList = menstruationList;
		}

		public override int Count
		{
			get
			{
				return menstruationList.Count;
			}
		}

		public override MenstruationListDto this[int position]
		{
			get
			{
				return menstruationList[position];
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
				// Inflated only when no recycled view is passed. Every text is overwritten below,
				// so a reused row shows no stale values.
				convertView = LayoutInflater.From(context).Inflate(Resource.Layout.MenstruationInfoListElement, parent, false);
			}

			MenstruationListDto item = menstruationList[position];
			convertView.FindViewById<TextView>(Resource.Id.mensutruationTitle).SetText(mensturationTitle[position], TextView.BufferType.Normal);
			TextView mensutruationDate = convertView.FindViewById<TextView>(Resource.Id.mensutruationDate);
			string dataText = BBTCore.DateUtils.StringFromDate(item.StartDate);
			// NullDate means no end was recorded, so the row shows only the start date; otherwise
			// it shows "start〜end".
			if (item.EndDate != DateUtils.NullDate)
			{
				dataText = dataText + "〜" + DateUtils.StringFromDate(item.EndDate);
			}
			mensutruationDate.SetText(dataText, TextView.BufferType.Normal);
			TextView mensutruationPeriod = convertView.FindViewById<TextView>(Resource.Id.mensutruationPeriod);
			string periodText = "-";
			// An interval of 0 is shown as "(-)"; 28 is shown as "(28)".
			if (item.MenstruationInterval != 0)
			{
				periodText = item.MenstruationInterval.ToString();
			}
			mensutruationPeriod.SetText("(" + periodText + ")", TextView.BufferType.Normal);

			return convertView;
		}
	}
}
