/*
 * Shows a placeholder screen for one merge data type that has no data, then moves the flow on to
 * the next type. The type arrives as an int extra from MakeIntent, and OnCreate uses it as the key
 * into three dictionaries for the breadcrumb image, the title and the description text. After
 * Comment, the next button goes to ValneVikMergeAllDataConfirmActivity. For other types it asks
 * MergeFlowDataManager for the next type and opens either the select screen or another instance of
 * this screen. While the select screen is opening, a translucent overlay covers this screen, and
 * Home and Back are ignored until OnResume removes it.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using BBTCore;

namespace BBT.Droid
{
	/// <summary>
	/// 利用データ確認データなし画面
	/// </summary>
	[Activity(
		Label = "@string/valnevik_mergeflow_data_select_confirm_title",
		ScreenOrientation = ScreenOrientation.Portrait,
		ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden,
		Theme = "@style/CustomActivityTheme"
	)]
	public class ValneVikMergeNoDataActivity : BaseActivity
	{
		public const string MergeNoDataTypeKey = "MergeNoDataType";

		ValneVikMergeDataType dataType;
		/// <summary>
		/// Each dictionary covers the same five types; a type outside them makes the indexer throw
		/// KeyNotFoundException in OnCreate.
		/// </summary>
		Dictionary<ValneVikMergeDataType, int> BreadcrumbImageIdDic = new Dictionary<ValneVikMergeDataType, int>()
		{
			{ ValneVikMergeDataType.Menstruation, Resource.Drawable.SettingBreadcrumbs01 },
			{ ValneVikMergeDataType.Bbt, Resource.Drawable.SettingBreadcrumbs02 },
			{ ValneVikMergeDataType.Sex, Resource.Drawable.SettingBreadcrumbs03 },
			{ ValneVikMergeDataType.Condition, Resource.Drawable.SettingBreadcrumbs04 },
			{ ValneVikMergeDataType.Comment, Resource.Drawable.SettingBreadcrumbs05 }
		};
		Dictionary<ValneVikMergeDataType, int> TitleTextIdDic = new Dictionary<ValneVikMergeDataType, int>()
		{
			{ ValneVikMergeDataType.Menstruation, Resource.String.valnevik_mergeflow_data_select_no_data_menstruation_title },
			{ ValneVikMergeDataType.Bbt, Resource.String.valnevik_mergeflow_data_select_no_data_body_title },
			{ ValneVikMergeDataType.Sex, Resource.String.valnevik_mergeflow_data_select_no_data_sex_title },
			{ ValneVikMergeDataType.Condition, Resource.String.valnevik_mergeflow_data_select_no_data_memo_title },
			{ ValneVikMergeDataType.Comment, Resource.String.valnevik_mergeflow_data_select_no_data_pmsnegative_title }
		};
		/// <summary>
		/// Fixed names that are put into the bottom text's format placeholder.
		/// </summary>
		Dictionary<ValneVikMergeDataType, string> DescriptionTextDic = new Dictionary<ValneVikMergeDataType, string>()
		{
			{ ValneVikMergeDataType.Menstruation, "生理日データ" },
			{ ValneVikMergeDataType.Bbt, "基礎体温" },
			{ ValneVikMergeDataType.Sex, "SEX" },
			{ ValneVikMergeDataType.Condition, "メモ" },
			{ ValneVikMergeDataType.Comment, "コメント" }
		};

		/// <summary>
		/// Make an Intent to fire this activity.
		/// </summary>
		/// <returns>Intent</returns>
		public static Intent MakeIntent(Context context, ValneVikMergeDataType dataType)
		{
			Intent intent = new Intent(context, typeof(ValneVikMergeNoDataActivity));

			// Stored as an int; OnCreate reads it back with a default of 0 when the extra is
			// missing.
			intent.PutExtra(MergeNoDataTypeKey, (int)dataType);
			return intent;
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.ValneVikMergeNoDataActivityLayout);

			ActionBar.SetDisplayHomeAsUpEnabled(false);
			ActionBar.SetDisplayShowHomeEnabled(true);
			ActionBar.SetDisplayUseLogoEnabled(true);
			ActionBar.SetHomeButtonEnabled(true);
			ActionBar.SetLogo(Resource.Drawable.SettingBreadcrumbs02);

			// The cast accepts any int, so the value must match a ValneVikMergeDataType member
			// that is present in the dictionaries.
			dataType = (ValneVikMergeDataType)Intent.GetIntExtra(MergeNoDataTypeKey, 0);
			//次へボタン非表示
			if (dataType != ValneVikMergeDataType.Menstruation)
			{
				FindViewById<ImageView>(Resource.Id.next_icon_image).Visibility = ViewStates.Gone;
			}

			//各画面設定
			FindViewById<ImageView>(Resource.Id.breadcrumbs_image).SetImageResource(BreadcrumbImageIdDic[dataType]);
			FindViewById<TextView>(Resource.Id.noDataName).Text = GetString(TitleTextIdDic[dataType]);

			TextView bottomTextView = FindViewById<TextView>(Resource.Id.bottom_text);
			// The layout's own text serves as the format string, so the DescriptionTextDic value
			// fills its first placeholder if it has one.
			bottomTextView.Text = string.Format(bottomTextView.Text, DescriptionTextDic[dataType]);

			FindViewById<Button>(Resource.Id.next_button).Click += NextButtonClicked;
		}

		void NextButtonClicked(object sender, EventArgs args)
		{
			Intent intent;
			ValneVikMergeDataType nextdataType;

			// Comment is treated as the last type, so its next step is the all-data confirm
			// screen, with no data check.
			if (dataType == ValneVikMergeDataType.Comment)
			{
				intent = new Intent(this, typeof(ValneVikMergeAllDataConfirmActivity));
				this.StartActivity(intent);
				return;
			}
			else
			{
				nextdataType = MergeFlowDataManager.Instance.GetNextMergeDataType(dataType);

				ValneVikFacade valneVikFacade = new ValneVikFacade(new ValneVikInfoDao(this.ApplicationContext));
				// The next type counts as having data when either its local list or its master
				// list is non-empty; another no-data screen opens only when both are empty.
				bool isExistMergeList = valneVikFacade.GetLocalDataBy(nextdataType).Count == 0 ? false : true;
				bool isExistMergeMasterList = valneVikFacade.GetLocalMasterDataBy(nextdataType).Count == 0 ? false : true;

                //2019.08.28 次の画面が透過layoutがあるときは何もできないので、存在が確認されたら、
                //おおいかぶせるレイアウトを先に配置してから、intentを呼び出すように変更
				if (isExistMergeList || isExistMergeMasterList)
				{
					// The overlay goes up before StartActivity so this screen is covered and
					// locked while the select screen starts; OnResume takes it down when the user
					// comes back.
					AddTransparentLayout();
					intent = ValneVikMergeDataSelectActivity.MakeIntent(this, nextdataType);
				}
				else
				{
					intent = ValneVikMergeNoDataActivity.MakeIntent(this, nextdataType);
				}
				this.StartActivity(intent);
			}
		}
		//自分の画面がデータあり画面を経由してたら、おおいかぶせレイアウトを奪った分を返過去さなきゃいけない
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// Returning false leaves the item unhandled while the overlay is up, so Home does
			// nothing then.
			if (isShowingTransparentLayout) return false;

			if (item.ItemId == Android.Resource.Id.Home)
			{
				Finish();
			}
			return true;
		}

		protected override void OnResume()
		{
			if (isShowingTransparentLayout)
			{
				// Removed here, before base.OnResume, so coming back from the select screen
				// unlocks Home and Back.
				RemoveTransparentLayout();
			}
			base.OnResume();
		}

		//おおいかぶせレイアウト
		private LinearLayout transparentLayout;
		private bool isShowingTransparentLayout = false;

		public override void OnBackPressed()
		{
			// Back is swallowed while the overlay is showing.
			if (isShowingTransparentLayout) return;
			base.OnBackPressed();
		}

		private void AddTransparentLayout()
		{
			//ここで作成してるのでタップが禁止されない、この画面は動かないの注意
			transparentLayout = new LinearLayout(this.ApplicationContext);
			// Black with an alpha of 80 out of 255, which gives a dimmed, see-through cover.
			transparentLayout.SetBackgroundColor(new Color(0, 0, 0, 80));
			//クリック効かなくしてからInflate
			transparentLayout.Clickable = false;
			LayoutInflater.From(this.ApplicationContext).Inflate(Resource.Layout.ValneVikTransparentLayout, transparentLayout);
			//前の画面を覆う様にレイアウトを分け込んでいく
			this.FindViewById<FrameLayout>(Resource.Id.bk_list).AddView(transparentLayout, new LinearLayout.LayoutParams(-1, -1));
			// Read by OnOptionsItemSelected, OnBackPressed and OnResume.
			isShowingTransparentLayout = true;
		}

		private void RemoveTransparentLayout()
		{
			// Removes the same instance added in AddTransparentLayout, and clearing the flag lets
			// Home and Back work again.
			this.FindViewById<FrameLayout>(Resource.Id.bk_list).RemoveView(transparentLayout);
			isShowingTransparentLayout = false;
		}
	}
}
