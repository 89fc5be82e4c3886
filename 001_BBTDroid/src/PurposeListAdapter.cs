/*
 * Lists the selectable purposes from purposeItem.PurposeItems. A row is marked checked when
 * purposeData holds an entry with the same Name whose Status is true; all other rows show an empty
 * check. Rows are recycled through convertView, and SetContent resets both the text and the check
 * image each time, so a reused row keeps nothing from before.
 */
using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using BBTCore;

namespace BBT.Droid
{
    public class PurposeListAdapter : BaseAdapter<string>
    {
        Context context;

        /// <summary>
        /// Both properties must be set before the list draws, since Count, the indexer and
        /// SetContent read them.
        /// </summary>
        public PurposeItemDto purposeItem { get; set; }
        public PurposeDto purposeData { get; set; }

        public PurposeListAdapter(Context context)
        {
            this.context = context;
        }
        public override string this[int position]
        {
            get { return purposeItem.PurposeItems[position].DisplayText; }
        }

        public override int Count
        {
            get { return purposeItem.PurposeItems.Count; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = LayoutInflater.From(this.context).Inflate(Resource.Layout.select_purpose_list_item, parent, false);
            }
            this.SetContent(position, convertView);
            return convertView;
        }

        private void SetContent(int position, View convertView)
        {
            // The text is displayed with each "・" turned into "/", so "A・B" becomes "A/B".
            var displayText = purposeItem.PurposeItems[position].DisplayText;
            (convertView.FindViewById(Resource.Id.purposeTxt) as TextView).Text = displayText.Replace("・", "/");
            var purposeCheckImg = (convertView.FindViewById(Resource.Id.purposeCheckImg) as ImageView);
            // Matching is by Name; if several purposes share a name, the first one's Status
            // decides.
            if (purposeData.Purposes.Select(p => p.Name).ToList().Contains(purposeItem.PurposeItems[position].Name))
            {
                if (purposeData.Purposes.Where(p => p.Name == purposeItem.PurposeItems[position].Name).FirstOrDefault().Status)
                {
                    purposeCheckImg.SetImageDrawable(context.GetDrawable(Resource.Drawable.ic_checked));
                }
                else
                {
                    purposeCheckImg.SetImageDrawable(context.GetDrawable(Resource.Drawable.ic_empty_check));
                }
            }
            else
            {
                purposeCheckImg.SetImageDrawable(context.GetDrawable(Resource.Drawable.ic_empty_check));
            }
        }
    }
}
