/*
 * Shows a read-only list of the records that will be merged for one data category, then sends the
 * user on to the next category, back to selection, or out of the screen. The category arrives as
 * an int intent extra built by MakeIntent. OnCreate uses it to pick the breadcrumb image and
 * title, loads the records through SettingDataList and binds them to the adapter, and OnResume
 * reloads them on every return. The buttons check MergeFlowDataManager's last-confirm flag to
 * choose between finishing and moving on or asking first. A dimmed overlay, tracked by
 * isShowingTransparentLayout, blocks back navigation while a screen change is pending, and
 * OnResume removes it.
 */
#nullable enable
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Widget;
using Android.OS;
using System.Collections.Generic;
using System;
using Android.Graphics;
using BBTCore;
using System.Threading.Tasks;
using System.Linq;
using Android.Views;
using Android.Content.Res;
using System.Threading;


namespace BBT.Droid
{
    [Activity(Label = "@string/valnevik_mergeflow_data_select_confirm_title", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, Theme = "@style/CustomActivityTheme")]
    public class ValneVikMergeDataConfirmActivity : BaseActivity
    {
        /// <summary>
        /// Intent extra key holding the ValneVikMergeDataType as an int; MakeIntent and OnCreate
        /// must use the same key.
        /// </summary>
        public const string MergeDataTypeKey = "MergeDataType";

        /// <summary>
        /// Set once in OnCreate from the intent; every lookup, query, tracking name and navigation
        /// branch in this class keys on it.
        /// </summary>
        private ValneVikMergeDataType dataType;
        /// <summary>
        /// Sorted newest first; SettingDataList replaces it on create and on each resume, and the
        /// adapter is handed the new reference each time.
        /// </summary>
        private List<LocalMasterBase> list;
        private ValneVikMergeDataConfirmListArrayAdapter adapter;
        /// <summary>
        /// ShowDialog, OnCreateDialog and DismissDialog must all use this same id for the
        /// edit-confirmation dialog.
        /// </summary>
        private const int EditDataFromLastConfirmDialogId = 120003;

        /// <summary>
        /// The overlay instance is kept so RemoveTransparentLayout can take exactly this view out
        /// of its FrameLayout.
        /// </summary>
        private LinearLayout transparentLayout;
        private bool isShowingTransparentLayout = false;

        /// <summary>
        /// Every ValneVikMergeDataType that can reach this screen needs an entry here and in
        /// TitleTextIdDic, or the lookups in OnCreate throw KeyNotFoundException.
        /// </summary>
        private Dictionary<ValneVikMergeDataType, int> BreadcrumbImageIdDic = new Dictionary<ValneVikMergeDataType, int>()
        {
            { ValneVikMergeDataType.Menstruation, Resource.Drawable.valnevikmergedata_breadcrumb_confirm_menstruation},
            { ValneVikMergeDataType.Bbt, Resource.Drawable.valnevikmergedata_breadcrumb_confirm_bbt},
            { ValneVikMergeDataType.Sex, Resource.Drawable.valnevikmergedata_breadcrumb_confirm_preg},
            { ValneVikMergeDataType.Condition, Resource.Drawable.valnevikmergedata_breadcrumb_confirm_condition},
            { ValneVikMergeDataType.Comment, Resource.Drawable.valnevikmergedata_breadcrumb_confirm_comment},
        };

        private Dictionary<ValneVikMergeDataType, int> TitleTextIdDic = new Dictionary<ValneVikMergeDataType, int>()
        {
            { ValneVikMergeDataType.Menstruation, Resource.String.valnevikmergedata_menstruation_confirm_title},
            { ValneVikMergeDataType.Bbt, Resource.String.valnevikmergedata_bbt_confirm_title},
            { ValneVikMergeDataType.Sex, Resource.String.valnevikmergedata_pregnant_confirm_title},
            { ValneVikMergeDataType.Condition, Resource.String.valnevikmergedata_condition_confirm_title},
            { ValneVikMergeDataType.Comment, Resource.String.valnevikmergedata_comment_confirm_title},
        };

        /// <summary>
        /// Stores the enum as an int under MergeDataTypeKey; OnCreate casts it back.
        /// </summary>
        public static Android.Content.Intent MakeIntent(Android.Content.Context context, ValneVikMergeDataType dataType)
        {
            var intent = new Android.Content.Intent(context, typeof(ValneVikMergeDataConfirmActivity));            
            intent.PutExtra(MergeDataTypeKey, (int)dataType);
            return intent;
        }

        //Activityの生成

        protected override void OnCreate(Bundle? bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ValneVikMergeDataConfirm);

            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayUseLogoEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);
            ActionBar.SetLogo(Resource.Drawable.ic_arrow_back);
            // If the extra is missing, Menstruation is used.
            dataType = (ValneVikMergeDataType)(Intent.GetIntExtra(MergeDataTypeKey, (int)ValneVikMergeDataType.Menstruation));

            var breadClumbImageView = FindViewById<ImageView>(Resource.Id.valnevikmergedata_confirm_breadclumb_image_view);
            breadClumbImageView.SetImageResource(BreadcrumbImageIdDic[dataType]);
            var titleTextView = FindViewById<TextView>(Resource.Id.valnevikmergedata_confirm_title_textveiw);
            titleTextView.Text = GetString(TitleTextIdDic[dataType]);

            FindViewById<Button>(Resource.Id.valnevikmergedata_confirm_edit_button).Click += EditButonClicked;
            FindViewById<Button>(Resource.Id.valnevikmergedata_confirm_next_button).Click += NextButtonClicked;

            // Must run before CreateDateList and the adapter constructor, because both read list.
            SettingDataList();
            List<DateTime> dateList = null;
            // No per-day date list is built for Menstruation, so the adapter receives null for it.
            if (dataType != ValneVikMergeDataType.Menstruation)
            {                
                dateList = this.CreateDateList(list);
            }

            adapter = new ValneVikMergeDataConfirmListArrayAdapter(this.ApplicationContext, dataType, dateList, list);
            // A tapped row is matched back to its record by GetDate; only Comment and Condition
            // build a detail dialog, and the casts rely on list holding DailyMemoMaster or
            // DailyHealthMaster records for those categories.
            adapter.ContentClicked += (object s, DateEventArgs args) => {
                // Find returns the first match, so when two records share a date the newer one in
                // the sorted list wins.
                var data = list.Find(e => e.GetDate() == args.DraftDate);
                ValneVikMergeMemoCommentView dialog = null;

                if (dataType == ValneVikMergeDataType.Comment)
                {
                    var cData = (DailyMemoMaster)data;
                    dialog = ValneVikMergeMemoCommentView.CreateCommentFragmentDialog(cData.RecordDate, cData.Memo);
                }
                else if (dataType == ValneVikMergeDataType.Condition)
                {
                    var cData = (DailyHealthMaster)data;
                    dialog = ValneVikMergeMemoCommentView.CreateMemoFragmentDialog(cData.RecordDate, cData.Medicine, cData.Drink, cData.StayingUp, cData.TimeShifted, cData.Ovulation, cData.AbnormalBlood, cData.AbdominalPain, cData.MenstrualPain, cData.OvulationPain, cData.LeukorrheaQuantity, cData.LeukorrheaViscosity, cData.LeukorrheaColor);
                }
                dialog.ClickClose += (object sender, EventArgs e) => {
                    dialog.Dismiss();
                };
                dialog.Show(FragmentManager, "dialog");

            };
            FindViewById<ListView>(Resource.Id.valnevikmergedata_confirm_listview).Adapter = adapter;

            // With an empty list the no-data message layout is shown.
            if (list.Count == 0)
            {
                FindViewById<View>(Resource.Id.valnevikmergedata_confirm_nodatamessageliear_layout).Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// trackingActivityAuto is cleared and a tracking event is logged before base.OnResume; the
        /// event name embeds the category string from ConvertMergeDataTypeToString.
        /// </summary>
        protected override void OnResume()
        {
            trackingActivityAuto = false;
            //トラッキングログ
            TrackingActivity(string.Format("チュートリアル_利用データ確認_Link有アプリ有_{0}選択確認", ValneVikMergeDataTypeExtention.ConvertMergeDataTypeToString(dataType)));
            base.OnResume();

            //データの再設定
            //データの更新
            SettingDataList();
            adapter.DataList = list;
            if (dataType != ValneVikMergeDataType.Menstruation)
            {
                adapter.DateList = CreateDateList(list);
            }

            //描画の更新
            adapter.NotifyDataSetChanged();

            //インジケータの制御
            if (isShowingTransparentLayout)
            {
                RemoveTransparentLayout();
            }
        }

        //DBから現在の転送対象のValneVikMergeDataTypeのデータリストを取得して、内部のリストを上書き

        private void SettingDataList()
        {
            var facade = new ValneVikFacade(new ValneVikInfoDao(this.ApplicationContext));
            // Whether the user chose to send local data for this category; it is passed to
            // GetMergedData to pick which records are merged.
            var isLocal = MergeFlowDataManager.Instance.IsSendLocal(dataType);

            //生理の場合はまた違うので個別対応
            if (this.dataType == ValneVikMergeDataType.Menstruation)
            {
                // Menstruation records come from the manager's in-memory selection instead of the
                // database facade.
                var menstruationList = MergeFlowDataManager.Instance.GetSelectedMenstruationDataSorted();
                // The comparator puts e2 before e1, so periods end up sorted by Start with the
                // newest first.
                menstruationList?.Sort((e1, e2) => DateTime.Compare(e2.Start, e1.Start));
                list = menstruationList.Cast<LocalMasterBase>().ToList();
            }
            else
            {
                list = facade.GetMergedData(this.dataType, isLocal);                
                // Newest first, to match the order used for the date list.
                list?.Sort((e1, e2) => DateTime.Compare(e2.GetDate(), e1.GetDate()));
            }
        }

        //datalistの中から一番古いものを抽出して、そこから今日まで全部の日付を格納
        private List<DateTime> CreateDateList(List<LocalMasterBase> dataList)
        {
            // Returns every calendar day from today back to the oldest record's date, inclusive
            // and newest first; an empty input gives an empty list.
            var resultList = new List<DateTime>();
            if (dataList.Count == 0)
            {
                return resultList;
            }

            var dateList = dataList.ConvertAll(e => e.GetDate());
            // Sorted descending so that Last() is the oldest date.
            dateList.Sort((d1, d2) => DateTime.Compare(d2, d1));
            var lastDate = dateList.Last();
            // Days counts whole days only; if the oldest record is 3 days before today this is 3,
            // and the loop adds today, today−1, today−2 and today−3, which is 4 entries. A future
            // oldest date gives a negative value and no entries.
            var dayDistance = (DateTime.Today - lastDate).Days;

            for (int offest = 0; offest <= dayDistance; ++offest)
            {
                var day = DateTime.Today.AddDays(-offest);
                resultList.Add(day);
            }

            return resultList;
        }

        //戻るボタンのイベントを拾う
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // While the overlay is shown the item is left unhandled so nothing navigates;
            // otherwise only Home finishes, and every item is reported as handled.
            if (isShowingTransparentLayout)
            {
                return false;
            }
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
            }
            return true;
        }

        //ハードウェアの戻るボタンのイベント
        public override void OnBackPressed()
        {
            // Hardware back is ignored while a screen change is pending.
            if (isShowingTransparentLayout)
            {
                return;
            }
            base.OnBackPressed();
        }

        /// <summary>
        /// For the edit id this builds a confirmation dialog: negative only dismisses it, positive
        /// dismisses it and opens the selection screen for this category. Any other id falls
        /// through to the base implementation.
        /// </summary>
        protected override Dialog? OnCreateDialog(int id, Bundle? args = null)
        {
            Dialog dialog;
            if (id == EditDataFromLastConfirmDialogId) // データ選択対象に戻りますよダイアログ
            {
                var customDialog = new CustomDialog(this)
                {
                    Text = GetString(Resource.String.align_data_back_overwrite_alert_text),
                    PositiveText = GetString(Resource.String.align_data_back_overwrite_positive),
                    NegativeText = GetString(Resource.String.align_data_back_overwrite_negative)
                };
                customDialog.ClickNegative += (object s, EventArgs e) => {
                    DismissDialog(EditDataFromLastConfirmDialogId);
                };
                customDialog.ClickPositive += (object s, EventArgs e) => {
                    DismissDialog(EditDataFromLastConfirmDialogId);
                    this.StartSelectedActivity();
                };
                dialog = customDialog;
            }
            else
            {
                dialog = base.OnCreateDialog(id);
            }
            return dialog;
        }

        //「次へ」ボタンのイベントの実装
        private void NextButtonClicked(object sender, EventArgs args)
        {
            // When the flow was entered from the final confirmation, finishing returns there
            // instead of advancing to the next category.
            if (MergeFlowDataManager.Instance.GetIsMegeFlowFromLastConfirm())
            {
                Finish();
                return;
            }
            this.StartNextDataActivity();
        }

        //「戻る」ボタンのイベントの実装
        private void EditButonClicked(object sender, EventArgs args)
        {
            // In the last-confirm flow the user is asked before going back to selection; otherwise
            // finishing returns to the selection screen that started this one.
            if (MergeFlowDataManager.Instance.GetIsMegeFlowFromLastConfirm())
            {
                this.ShowDialog(EditDataFromLastConfirmDialogId);
                return;
            }
            Finish();
        }

        private void StartNextDataActivity()
        {
            // コメントだったら一気見へ
            if (dataType == ValneVikMergeDataType.Comment)
            {
                var intent = new Intent(this, typeof(ValneVikMergeAllDataConfirmActivity));
                this.StartActivity(intent);
                return;
            }

            // The overlay is added first, and the lookup is posted back to the UI thread after a
            // 100 ms sleep on a worker thread, which leaves the UI thread free to draw the overlay
            // before the database queries run on it.
            this.AddTransparentLayout();
            Task.Factory.StartNew(() => {
                Thread.Sleep(100);
                this.RunOnUiThread(() =>
                {
                    var nextDataType = MergeFlowDataManager.Instance.GetNextMergeDataType(dataType);
                    var facade = new ValneVikFacade(new ValneVikInfoDao(this.ApplicationContext));
                    bool isExistsLocalData = facade.GetLocalDataBy(nextDataType).Count != 0;
                    bool isExistsMasterData = facade.GetLocalMasterDataBy(nextDataType).Count != 0;
                    Android.Content.Intent intent;
                    // If either the app side or the ValneVik side has data for the next category,
                    // the selection screen opens; otherwise the no-data screen opens.
                    if (isExistsLocalData || isExistsMasterData)
                    {
                        intent = ValneVikMergeDataSelectActivity.MakeIntent(this, nextDataType);
                    }
                    else
                    {
                        intent = ValneVikMergeNoDataActivity.MakeIntent(this, nextDataType);
                    }
                    this.StartActivity(intent);
                });
            });
        }

        /// <summary>
        /// Menstruation has its own selection activity, and the other categories reuse the generic
        /// selection screen. The overlay stays until OnResume removes it.
        /// </summary>
        private void StartSelectedActivity()
        {
            this.AddTransparentLayout();
            Android.Content.Intent intent;
            if(dataType == ValneVikMergeDataType.Menstruation)
            {                
                intent = new Intent(this, typeof(ValneVikMergeMenstruationActivity));                
            }
            else
            {
                intent = ValneVikMergeDataSelectActivity.MakeIntent(this, dataType);
            }
            this.StartActivity(intent);
        }

        private void AddTransparentLayout()
        {
            transparentLayout = new LinearLayout(this.ApplicationContext);
            // Black at alpha 80 of 255, about 31% opacity, filling the FrameLayout.
            transparentLayout.SetBackgroundColor(new Color(0, 0, 0, 80));
            transparentLayout.Clickable = false;
            LayoutInflater.From(this.ApplicationContext).Inflate(Resource.Layout.ValneVikMergeDataTransparentlayout, transparentLayout);
            FindViewById<FrameLayout>(Resource.Id.valnevikmergedata_confirm_transpareintlayout).AddView(transparentLayout, new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent));
            isShowingTransparentLayout = true;
        }

        /// <summary>
        /// Clearing the flag here is what lets back and Home work again.
        /// </summary>
        private void RemoveTransparentLayout()
        {
            FindViewById<FrameLayout>(Resource.Id.valnevikmergedata_confirm_transpareintlayout).RemoveView(transparentLayout);
            isShowingTransparentLayout = false;
        }
    }
}
