/*
 * Lets the user pick a thermometer type in settings and routes to that device's next step.
 * OnCreate fills the adapter's items from the stored temperature input type. It keeps the tapped
 * entry in SelectedThermo, copies it to the adapter and redraws the list, and sizes the ListView
 * to its content. The Next button branches on SelectedThermo. One branch saves an input type and
 * shows a CustomDialogFragment whose callbacks this activity implements. The other branches open a
 * setup screen, one of them only once a client token exists.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Java.Lang;
using Android.Views;

using System;
using System.Linq;


namespace BBT.Droid
{
	[Register("bbt.droid.SelectionThermometerActivity")]
	[Activity(
		Label = "@string/device_selection_thermometer",
		ScreenOrientation = ScreenOrientation.Portrait,
		Theme = "@style/CustomActivityTheme",
		LaunchMode = LaunchMode.SingleTask)]
	public class SelectionThermometerActivity : BaseActivity, CustomDialogFragment.OnClickListener
	{
		//選択した基礎体温計
		private SelectionThermometerListAdapter.ListItemEnum? SelectedThermo { get; set; } = null;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.activity_thermometer_selection_list);

			ActionBar.SetDisplayHomeAsUpEnabled(false);
			ActionBar.SetDisplayShowHomeEnabled(true);
			ActionBar.SetDisplayUseLogoEnabled(true);
			ActionBar.SetHomeButtonEnabled(true);
			ActionBar.SetLogo(Resource.Drawable.icon_actionbar);

			var list = FindViewById<ListView>(Resource.Id.thermometer_select_listview);
			var adapter = new SelectionThermometerListAdapter(this);

			// Each recognized input type yields a fixed list of entries; any other value leaves
			// adapter.items unassigned here.
			switch (SharedPreferencesManager.GetTemperatureInputType(this))
			{
				case TemperatureInputType.W525DZ://東芝
					{
						adapter.items = new SelectionThermometerListAdapter.ListItemEnum[]
						{
							SelectionThermometerListAdapter.ListItemEnum.Toshiba,
							SelectionThermometerListAdapter.ListItemEnum.Omron
						};
					}
					break;
				case TemperatureInputType.HT201:
					{
						adapter.items = new SelectionThermometerListAdapter.ListItemEnum[]
						{
							SelectionThermometerListAdapter.ListItemEnum.Omron
						};
					}
					break;
				case TemperatureInputType.OMRON:
					{
						adapter.items = new SelectionThermometerListAdapter.ListItemEnum[]
						{
							SelectionThermometerListAdapter.ListItemEnum.Toshiba
						};
					}
					break;
				default:
					break;
			}

			list.Adapter = adapter;

			list.ItemClick += (sender, e) =>
			{
				// e.Position indexes the same array the adapter was given, so the tapped row maps
				// straight to its enum value.
				SelectedThermo = adapter.items.ElementAt(e.Position); ;

				// Only the analytics differs per entry here; navigation waits for the Next button.
				switch (SelectedThermo)
				{
					case SelectionThermometerListAdapter.ListItemEnum.Terumo:
						break;
					case SelectionThermometerListAdapter.ListItemEnum.Toshiba:
						GAManager.GetInstance(this).TrackEvent("設定", "クリック", "設定_基礎体温計の選択_次へ_TDK", 1);
						break;
					case SelectionThermometerListAdapter.ListItemEnum.Omron:
						GAManager.GetInstance(this).TrackEvent("設定", "クリック", "設定_基礎体温計の選択_次へ_オムロン", 1);
						break;
					default:
						break;
				}

				((SelectionThermometerListAdapter)list.Adapter).SelectedThermo = SelectedThermo;
				((SelectionThermometerListAdapter)list.Adapter).NotifyDataSetChanged();
			};

			// Called after the adapter is attached because it measures the adapter's rows.
			SetListViewHeight(list);

			var next = FindViewById<Button>(Resource.Id.next);
			next.Click += (sender, e) =>
			{
				// Comparing the nullable SelectedThermo to a value is false when it is null, so no
				// branch runs without a selection.
				if (SelectedThermo == SelectionThermometerListAdapter.ListItemEnum.Terumo)
				{
					//電話をかける。
					SharedPreferencesManager.SaveTemperatureInputType(this, TemperatureInputType.W525DZ);
					// The input type is saved before the dialog appears, so it stays saved even if
					// the user then cancels.
					var fragment = new CustomDialogFragment();
					var bundle = CustomDialogFragment.CreateBundle(GetString(Resource.String.callt_confirm_title), GetString(Resource.String.callt_confirm_description), GetString(Resource.String.call_charge_note), GetString(Resource.String.call));
					fragment.Arguments = bundle;
					fragment.Show(FragmentManager, "");
				}
				else if (SelectedThermo == SelectionThermometerListAdapter.ListItemEnum.Toshiba)
				{
					GAManager.GetInstance(this).TrackEvent("設定", "クリック", "設定_基礎体温計の選択_東芝", 1);
					// 次の画面へ遷移
					var intent = new Intent(this, typeof(ThermometerInitialSettingActivity));
					StartActivity(intent);
				}
				else if (SelectedThermo == SelectionThermometerListAdapter.ListItemEnum.Omron)
				{
					// A null client token blocks this path with a dialog whose button only closes
					// it, so the user stays on this screen.
					if (SharedPreferencesManager.GetClientToken(this.ApplicationContext) == null)
					{
						// ダイアログ表示
						var dialog = new CustomDialog(this);
						dialog.Title = GetString(Resource.String.omron_error_dialog_title);
						dialog.Text = GetString(Resource.String.omron_error_dialog_text);
						dialog.PositiveText = GetString(Resource.String.omron_error_dialog_ok);
						dialog.ClickPositive += (a, b) =>
						{
							//閉じる
							dialog.Dismiss();
						};
						dialog.Show();
					}
					else
					{
						// 次の画面へ遷移
						var intent = new Intent(this, typeof(OmronThermometerSettingHelpActivity));
						StartActivity(intent);
					}
				}
			};
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// Finish runs for Home, and the base result is still returned for every item.
			if (item.ItemId == Android.Resource.Id.Home)
			{
				Finish();
			}

			return base.OnOptionsItemSelected(item);
		}

		public void OnPositiveButtonClick(object sender, EventArgs e)
		{
			// Both intents start as one stack. HomeActivity, flagged to clear the existing task,
			// becomes the root with the FromSaveDataAfterThermometerSelection extra set, and
			// ThermometerSyncActivity opens above it, so Back from sync lands on home.
			var phoneIntent = new Intent(this, typeof(HomeActivity));
			phoneIntent.PutExtra("FromSaveDataAfterThermometerSelection", true);
			phoneIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
			var telIntent = new Intent(this, typeof(ThermometerSyncActivity));
			this.StartActivities(new Intent[] { phoneIntent, telIntent });
		}

		/// <summary>
		/// Cancelling the dialog closes this screen; the input type saved before the dialog stays
		/// stored.
		/// </summary>
		public void OnNegativeButtonClick(object sender, EventArgs e)
		{
			Finish();
		}

		/// <summary>
		/// Sets the ListView height to the total of its measured rows plus dividers, so every entry
		/// fits without the list scrolling itself.
		/// </summary>
		public void SetListViewHeight(ListView listView)
		{
			SelectionThermometerListAdapter listAdapter = (SelectionThermometerListAdapter)listView.Adapter;
			if (listAdapter == null)
			{
				return;
			}

			int totalHeight = 0;
			var display = WindowManager.DefaultDisplay;
			var point = new Android.Graphics.Point();
			display.GetSize(point);
			// Rows are measured with the screen width as an upper bound; the height spec 0 is
			// UNSPECIFIED, so each row takes its natural height.
			int desiredWidth = View.MeasureSpec.MakeMeasureSpec(point.X, MeasureSpecMode.AtMost);

			for (int i = 0; i < listAdapter.Count; i++)
			{
				// Passing no recycled view builds a fresh row, used here only for measuring.
				var item = listAdapter.GetView(i, null, listView);
				item.Measure(desiredWidth, 0);
				totalHeight += item.MeasuredHeight;
			}

			ViewGroup.LayoutParams layoutParams = listView.LayoutParameters;
			// Dividers sit only between rows: two rows of 60 px with a 2 px divider give 60 + 60 +
			// 2 × 1 = 122.
			layoutParams.Height = totalHeight + (listView.DividerHeight * (listAdapter.Count - 1));

			listView.LayoutParameters = layoutParams;
		}
	}
}
