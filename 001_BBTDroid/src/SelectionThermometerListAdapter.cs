/*
 * Builds the thermometer choice list. Each row gets the device name, help texts and icon for its
 * ListItemEnum value, plus a checked or empty mark depending on whether it equals SelectedThermo.
 * Rows come from items, so Count, the indexer and GetView all follow that array's order. Views are
 * recycled through convertView.
 */
using Android.App;
using Android.Media;
using Android.Telecom;
using Android.Views;
using Android.Widget;

namespace BBT.Droid
{
    public class SelectionThermometerListAdapter : BaseAdapter<SelectionThermometerListAdapter.ListItemEnum>
    {
        private Activity context;
        /// <summary>
        /// Terumo is declared but not in items, so its branch in GetView runs only if items is
        /// changed to include it.
        /// </summary>
        public enum ListItemEnum
        {
            Terumo,
            Toshiba,
            Omron,
        }

        /// <summary>
        /// Public and mutable. With the values shown, Count is 2, position 0 is Toshiba and
        /// position 1 is Omron.
        /// </summary>
        public ListItemEnum[] items = { ListItemEnum.Toshiba, ListItemEnum.Omron };

        public SelectionThermometerListAdapter(Activity context) : base()
        {
            this.context = context;
        }

        /// <summary>
        /// 選択された体温計
        /// </summary>
        public ListItemEnum? SelectedThermo { get; set; }
        public override int Count
        {
            get { return items.Length; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override ListItemEnum this[int index]
        {
            get { return items[index]; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Reuses convertView when one is given; each branch below rewrites the texts, icon and
            // check mark.
            View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.item_select_thermo, parent, false);
            var itemValue = items[position];
            var iconView = view.FindViewById<ImageView>(Resource.Id.icon);
            var checkView = view.FindViewById<ImageView>(Resource.Id.check);
            // Only the Toshiba row uses shadowText, making it visible and filling it from
            // resources.
            if (itemValue == ListItemEnum.Toshiba)
            {
                view.FindViewById<TextView>(Resource.Id.deivceText).Text = context.Resources.GetString(Resource.String.toshiba_display_name);
                var shadowText = view.FindViewById<TextView>(Resource.Id.shadowText);
                shadowText.Visibility = ViewStates.Visible;
                shadowText.Text = context.Resources.GetString(Resource.String.toshiba_display_name_shadow);
                view.FindViewById<TextView>(Resource.Id.explanatoryText).Text = context.Resources.GetString(Resource.String.toshiba_display_explanatory);
                view.FindViewById<TextView>(Resource.Id.guideText).Text = context.Resources.GetString(Resource.String.toshiba_display_guide);
                iconView.SetImageResource(Resource.Drawable.ic_thermo_toshiba);
                // A null SelectedThermo, meaning nothing has been chosen, leaves every row with
                // the empty mark.
                if (SelectedThermo == ListItemEnum.Toshiba)
                {
                    checkView.SetImageResource(Resource.Drawable.ic_checked);
                }
                else
                {
                    checkView.SetImageResource(Resource.Drawable.ic_empty_check);
                }
            }
            else if (itemValue == ListItemEnum.Terumo)
            {
                view.FindViewById<TextView>(Resource.Id.deivceText).Text = context.Resources.GetString(Resource.String.terumo_display_name);
                view.FindViewById<TextView>(Resource.Id.explanatoryText).Text = "";
                view.FindViewById<TextView>(Resource.Id.guideText).Text = "";
                iconView.SetImageResource(Resource.Drawable.ic_thermo_omron);
                if (SelectedThermo == ListItemEnum.Terumo)
                {
                    checkView.SetImageResource(Resource.Drawable.ic_checked);
                }
                else
                {
                    checkView.SetImageResource(Resource.Drawable.ic_empty_check);
                }
            }
            else
            {
                // Every value other than Toshiba and Terumo lands here, which with the current
                // enum means Omron.
                view.FindViewById<TextView>(Resource.Id.deivceText).Text = context.Resources.GetString(Resource.String.omron);
                view.FindViewById<TextView>(Resource.Id.explanatoryText).Text = "";
                view.FindViewById<TextView>(Resource.Id.guideText).Text = "";
                iconView.SetImageResource(Resource.Drawable.ic_thermo_terumo_img);
                if (SelectedThermo == ListItemEnum.Omron)
                {
                    checkView.SetImageResource(Resource.Drawable.ic_checked);
                }
                else
                {
                    checkView.SetImageResource(Resource.Drawable.ic_empty_check);
                }
            }

            return view;
        }
    }
}
