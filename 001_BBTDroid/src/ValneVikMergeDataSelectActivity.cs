/*
 * Lets the user choose, for one merge category, whether the app's own data is sent, and shows the
 * app's records beside the ValneVik-side records by date inside a fragment. The category comes
 * from an int intent extra that is checked against the enum. Each of the two buttons records the
 * choice in MergeFlowDataManager, then CommonSelectButtonAction either finishes back in the
 * last-confirm flow or opens the confirmation screen for the same category. Tapping a date in
 * either column opens a detail dialog, which is supported for Condition and Comment.
 */
#nullable enable
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using BBTCore;
using System.Linq;
using Android.Graphics;
using System.Collections.Generic;
using Android.Runtime;
using Android.Views;

namespace BBT.Droid
{
    [Activity(Label = "@string/valnevik_mergeflow_data_select_confirm_title", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, Theme = "@style/CustomActivityTheme")]
    public class ValneVikMergeDataSelectActivity : BaseActivity
    {
        private ValneVikMergeDataType dataType;
        /// <summary>
        /// Only this class's MakeIntent writes this extra, and OnCreate and InitializeSelectView
        /// read it.
        /// </summary>
        private const string displayDataTypeKey = "DisplayDataTypeKey";
        /// <summary>
        /// Both lists are loaded once in InitializeSelectView; CreateDialog searches them when a
        /// date is tapped.
        /// </summary>
        private List<LocalBase> appData;
        private List<LocalMasterBase> valnevikData;

        //Activity生成処理
        public static Android.Content.Intent MakeIntent(Android.Content.Context context, ValneVikMergeDataType dataType)
        {
            var intent = new Android.Content.Intent(context, typeof(ValneVikMergeDataSelectActivity));
            intent.PutExtra(displayDataTypeKey, (int)dataType);
            return intent;
        }

        //Activityの生成
        protected override void OnCreate(Bundle? bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ValneVikMergeDataSelect);

            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayUseLogoEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);
            ActionBar.SetLogo(Resource.Drawable.ic_arrow_back);
            //中央のリスト部分のViewの初期化
            this.dataType = ConvertIntToValneVikMergeDataType(Intent.GetIntExtra(displayDataTypeKey, 1000));
            InitializeSelectView();

            //下部ボタン

            //「データを送らない」ボタンのイベントを実装(無効にチェックを入れる)
            FindViewById<Button>(Resource.Id.valnevikmergedata_select_uncheckedbutton).Click += (s, e) => {
                // Clears the send flag for this category; the confirmation screen reads it back
                // through IsSendLocal.
                MergeFlowDataManager.Instance.CancelSendLocalDataByMergeType(dataType);
                this.CommonSelectButtonAction();
            };

            //「データを送る」ボタンのイベントを実装(有効にチェックを入れる)
            FindViewById<Button>(Resource.Id.valnevikmergedata_select_checkedbutton).Click += (s, e) => {
                // Sets the send flag for this category before moving on.
                MergeFlowDataManager.Instance.SetSendLocaDataByMergeType(dataType);
                this.CommonSelectButtonAction();
            };

        }

        protected override void OnResume()
        {
            trackingActivityAuto = false;
            //トラッキングログ
            TrackingActivity(string.Format("チュートリアル_利用データ確認_Link有アプリ有_{0}選択", ValneVikMergeDataTypeExtention.ConvertMergeDataTypeToString(dataType)));
            base.OnResume();
        }

        private void InitializeSelectView()
        {
            var facade = new ValneVikFacade(new ValneVikInfoDao(this));
            appData = facade.GetLocalDataBy(dataType);
            valnevikData = facade.GetLocalMasterDataBy(dataType);
            this.dataType = ConvertIntToValneVikMergeDataType(Intent.GetIntExtra(displayDataTypeKey, ValneVikSyncErrorId));
            // The fragment is declared in the layout and found by id, so SetContentView must
            // already have run.
            var fragment = FragmentManager.FindFragmentById<ValneVikMergeDataSelectFragment>(Resource.Id.valnevikmergedata_select_fragment);

            // 体温だけ例外だから特別扱い
            if (dataType == ValneVikMergeDataType.Bbt)
            {
                var appDic = new Dictionary<System.DateTime, string>();
                appData.Cast<Temperature>().ToList().ForEach(delegate (Temperature entity) {
                    appDic.Add(entity.Day, entity.BasalBodyTemperature.ToString("00.00") + "℃");
                });
                var valnevikDic = new Dictionary<System.DateTime, string>();
                valnevikData.Cast<BbtMaster>().ToList().ForEach(delegate (BbtMaster entity) {
                    valnevikDic.Add(entity.RecordDate, entity.Bbt.ToString("00.00") + "℃");
                });
                fragment.SetDisplayData(this.dataType, appDic, valnevikDic);
            }
            else
            {
                // Other categories show only which dates have data on each side.
                fragment.SetDisplayData(this.dataType, appData.ConvertAll(e => e.GetDate()), valnevikData.ConvertAll(e => e.GetDate()));
            }

            // The tap handlers are attached after the data is set, and each one passes a flag
            // telling CreateDialog which list to search.
            fragment.TapAppDataView += TapAppDataView;
            fragment.TapValneVikDataView += TapValneVikDataView;
        }

        /// <summary>
        /// Enum.IsDefined accepts only values declared in ValneVikMergeDataType, so a cast never
        /// yields an undeclared member here.
        /// </summary>
        private ValneVikMergeDataType ConvertIntToValneVikMergeDataType(int dataType)
        {
            if (System.Enum.IsDefined(typeof(ValneVikMergeDataType), dataType))
            {
                return (ValneVikMergeDataType)dataType;
            }
            throw new System.Exception("定義されていないValneVikMergeDataTypeです");
        }

        private void TapAppDataView(object s, DateEventArgs e)
        {
            this.CommonActionTapDataView(e.DraftDate, false);
        }

        private void TapValneVikDataView(object s, DateEventArgs e)
        {
            this.CommonActionTapDataView(e.DraftDate, true);
        }

        /// <summary>
        /// 日付をタップされた際のスペシャルメモ、コメントのポップアップを表示します
        /// </summary>
        /// <param name="tapedDay">日付</param>
        /// <param name="isValneVikData">ValneVik側のデータか</param>
        private void CommonActionTapDataView(System.DateTime tapedDay, bool isValneVikData)
        {
            var dialog = CreateDialog(tapedDay, isValneVikData);
            dialog.ClickClose += (object s, System.EventArgs e) => {
                dialog.Dismiss();
            };
            dialog.Show(FragmentManager, "dialog");
        }

        /// <summary>
        /// 選択ボタン押下処理の共通アクション
        /// </summary>
        private void CommonSelectButtonAction()
        {
            // When this screen was opened from the confirmation screen's edit dialog, finishing
            // returns there and its OnResume reloads the records. Otherwise this activity stays on
            // the stack, so the confirmation screen's back actions come back here.
            if (MergeFlowDataManager.Instance.GetIsMegeFlowFromLastConfirm())
            {
                Finish();
                return;
            }
            var intent = ValneVikMergeDataConfirmActivity.MakeIntent(this, this.dataType);
            this.StartActivity(intent);
        }

        //データの中身を細かく表示するためのダイアログを生成
        private ValneVikMergeMemoCommentView CreateDialog(System.DateTime selectedDate, bool isValneVikData)
        {
            // Only Condition and Comment have detail dialogs and any other category throws;
            // records are matched by exact DateTime equality with the tapped day.
            if(dataType == ValneVikMergeDataType.Condition)
            {
                if (isValneVikData)
                {
                    var data = valnevikData.Cast<DailyHealthMaster>().ToList().Find(entity => entity.RecordDate == selectedDate);
                    return ValneVikMergeMemoCommentView.CreateMemoFragmentDialog(selectedDate, data.Medicine, data.Drink, data.StayingUp, data.TimeShifted, data.Ovulation, data.AbnormalBlood, data.AbdominalPain, data.MenstrualPain, data.OvulationPain, data.LeukorrheaQuantity, data.LeukorrheaViscosity, data.LeukorrheaColor);
                }
                else
                {
                    var data = appData.Cast<Condition>().ToList().Find(entity => entity.Day == selectedDate);
                    // The app-side Condition flags are passed in the same order as the
                    // ValneVik-side fields, so both columns share one dialog layout.
                    return ValneVikMergeMemoCommentView.CreateMemoFragmentDialog(selectedDate, data.MedicineFlag, data.DrinkFlag, data.LateFlag, data.TimeFlag, data.OvulationFlg, data.AbnormalBloodFlag, data.AbdominalPainFlag, data.MenstrualPainFlag, data.OvulationPainFlag, data.LeukorrheaQuantity, data.LeukorrheaViscosity, data.LeukorrheaColor);
                }
            }
            else if (dataType == ValneVikMergeDataType.Comment)
            {
                if (isValneVikData)
                {
                    var data = valnevikData.Cast<DailyMemoMaster>().ToList().Find(entity => entity.RecordDate == selectedDate);
                    return ValneVikMergeMemoCommentView.CreateCommentFragmentDialog(selectedDate, data.Memo);
                }
                else
                {
                    var data = appData.Cast<Comment>().ToList().Find(entity => entity.Day == selectedDate);
                    return ValneVikMergeMemoCommentView.CreateCommentFragmentDialog(selectedDate, data.CommentRecord);
                }
            }
            throw new System.Exception("想定されていないデータです");
        }

        //戻るボタンのイベント
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Home finishes the screen, and every item is reported as handled.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
            }
            return true;
        }


    }
}
