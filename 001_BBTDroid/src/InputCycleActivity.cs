/*
 * First-flow screen where the user enters a cycle length. The length is written into the
 * FirstFlowInitDto received as JSON and forwarded to FirstFlowFinishActivity. The one-month and
 * two-month rows set fixed lengths of 30 and 45 days, and the custom row opens a single-choice
 * list of 24 to 45 days. "Don't know" sets 28 and moves on at once. Choosing a row shows only its
 * check image and enables Next, which starts disabled.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Android.OS;
using BBTCore;

namespace BBT.Droid
{
    [Android.App.Activity(Label = "@string/select_cycle_title", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation, Theme = "@style/CustomActivityTheme")]
    public class InputCycleActivity : BaseActivity
    {
        /// <summary>
        /// Key for the JSON FirstFlowInitDto; the same key is used to read the incoming DTO and to
        /// forward it.
        /// </summary>
        public const string InitData = "InitData";

        //「○○日に1回くらい」のTextView
        TextView someDaysTextView;
        LinearLayout oneMonthLayout;
        LinearLayout twoMonthLayout;
        LinearLayout someDaysLayout;
        LinearLayout dontKonwLayout;
        ImageView oneMonthImageView;
        ImageView twoMonthImageView;
        ImageView someDaysImageView;
        Button cycleNextBtn;

        /// <summary>
        /// 22 entries, each a two-digit day count followed by 日. The handler reads the number back
        /// from the first two characters.
        /// </summary>
        private string[] cycleDialogItem = new String[] { "24日", "25日", "26日", "27日", "28日", "29日", "30日", "31日", "32日", "33日", "34日", "35日", "36日", "37日", "38日", "39日", "40日", "41日", "42日", "43日", "44日", "45日" };
        /// <summary>
        /// Set from the list's checked position when OK is pressed; -1 means nothing is checked.
        /// </summary>
        private int selectedCycleDialogItemIndex = 0;
        /// <summary>
        /// Built once at the end of OnCreate and reused on every tap, so the last checked item
        /// stays selected when the list is opened again.
        /// </summary>
        private Android.App.Dialog dialog = null;
        /// <summary>
        /// Replaced in OnCreate by the DTO deserialized from the intent. After that, the selection
        /// handlers change only its Cycle.
        /// </summary>
        private FirstFlowInitDto initDto = new FirstFlowInitDto();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            //Create your application here
            SetContentView(Resource.Layout.input_cycle);

            //ActionBar全体を表示しないように設定する
            ActionBar.SetDisplayHomeAsUpEnabled(false);        //左上にActivity階層を表す<をつける機能を表示
            ActionBar.SetDisplayShowHomeEnabled(true);          //action barにデフォルトのアプリアイコンを表示
            ActionBar.SetDisplayUseLogoEnabled(true);           //action barにdrawableで指定した品をアイコンとして使う
            ActionBar.SetHomeButtonEnabled(true);               //左上のアイコンをボタンにする
            ActionBar.SetLogo(Resource.Drawable.logo);

            //前のIntentからデータを取る
            string json = Intent.GetStringExtra(InitData);
            // The dates collected on earlier screens arrive in this DTO and are forwarded
            // unchanged.
            initDto = JsonConverter.DeserializeToObejct<FirstFlowInitDto>(json);

            //Layoutを初期化
            InitLayout();

            oneMonthLayout.Click += (a, b) =>
            {
                GATrackEvent("初回生理日入力（周期）", "クリック", "「１ヶ月に１回くらい」", 1);
                // One month is stored as a fixed 30 days; the two-month row uses 45.
                initDto.Cycle = 30;
                this.oneMonthImageView.Visibility = ViewStates.Visible;
                this.twoMonthImageView.Visibility = ViewStates.Gone;
                this.someDaysImageView.Visibility = ViewStates.Gone;
                this.cycleNextBtn.SetBackgroundResource(Resource.Drawable.submit_green);
                this.cycleNextBtn.Enabled = true;
            };

            twoMonthLayout.Click += (a, b) =>
            {
                GATrackEvent("初回生理日入力（周期）", "クリック", "「２ヶ月に１回くらい」", 1);
                initDto.Cycle = 45;
                this.oneMonthImageView.Visibility = ViewStates.Gone;
                this.twoMonthImageView.Visibility = ViewStates.Visible;
                this.someDaysImageView.Visibility = ViewStates.Gone;
                this.cycleNextBtn.SetBackgroundResource(Resource.Drawable.submit_green);
                this.cycleNextBtn.Enabled = true;
            };

            someDaysLayout.Click += OnClickCycleLayout;

            //「　よくわからない」レイアウトをタップして
            this.dontKonwLayout.Click += (a, b) =>
            {
                GATrackEvent("初回生理日入力（周期）", "クリック", "「初回情報登録完了」へ遷移", 1);
                //周期を28日として計算する
                initDto.Cycle = 28;
                // This path bypasses the Next button: Cycle is set to 28 and the DTO is forwarded
                // at once, marked as coming from this screen.
                Intent intent = new Intent(this, typeof(FirstFlowFinishActivity));
                intent.PutExtra(InitData, JsonConverter.SerializeToString(initDto));
                //遷移画面：初回生理日入力（周期）画面
                intent.PutExtra("FromScreenType", (int)FirstFlowFinishActivity.FromScreenType.InputCycle);
                StartActivity(intent);
            };

            //次へボタンをクリックして
            cycleNextBtn.Click += OnClickCycleNextButton;

            // InitLayout has hidden all three images, so this condition always holds here and Next
            // starts disabled.
            if (this.oneMonthImageView.Visibility == ViewStates.Gone
                && this.twoMonthImageView.Visibility == ViewStates.Gone
                && this.someDaysImageView.Visibility == ViewStates.Gone)
            {
                this.cycleNextBtn.Enabled = false;
            }

            //「○○日に1回くらい」レイアウトをクリックした時に、リストから選ぶダイアログを作成する
            dialog = (new AlertDialog.Builder(this).SetPositiveButton(Resource.String.ok, OnClickCycleDialogPositiveButton)
                                                   .SetNegativeButton(Resource.String.cancel, (_, _i) => { return; })
                                                   .SetSingleChoiceItems(cycleDialogItem, -1, (_, _i) => { return; })
                                                   .Create());
        }

        //「戻る」ボタンをクリックして
        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            //actionbar の OptionMenu を選択したときのイベント処理
            bool ret = true;
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home: //左上がタップされたら
                    GATrackEvent("初回生理日入力（周期）", "クリック", "「初回生理日入力（２回目）」へ戻る", 1);
                    Finish();  //Activityを破棄する(メモリを開放する)                                 
                    ret = true;
                    break;
            }

            return ret;
        }

        //Touch対象のLayoutを初期化
        private void InitLayout()
        {
            someDaysTextView = FindViewById<TextView>(Resource.Id.multiDaysTv);
            //「1ヶ月に1回くらい」レイアウトを取得
            oneMonthLayout = FindViewById<LinearLayout>(Resource.Id.oneMonthLayout);
            //「2ヶ月に1回くらい」レイアウトを取得
            twoMonthLayout = FindViewById<LinearLayout>(Resource.Id.twoMonthLayout);
            //「○○日に1回くらい」レイアウトを取得
            someDaysLayout = FindViewById<LinearLayout>(Resource.Id.multiDaysLayout);
            //「よくわからない」レイアウトを取得
            dontKonwLayout = FindViewById<LinearLayout>(Resource.Id.notSure);
            //「1ヶ月に1回くらい」レイアウトのIVを取得
            oneMonthImageView = FindViewById<ImageView>(Resource.Id.iv_oneMonth);
            oneMonthImageView.Visibility = ViewStates.Gone;
            //「2ヶ月に1回くらい」レイアウトのIVを取得
            twoMonthImageView = FindViewById<ImageView>(Resource.Id.iv_twoMonth);
            twoMonthImageView.Visibility = ViewStates.Gone;
            //「○○日に1回くらい」レイアウトを取得
            someDaysImageView = FindViewById<ImageView>(Resource.Id.iv_multiDay);
            someDaysImageView.Visibility = ViewStates.Gone;
            //「次へ」ボタンを取得
            cycleNextBtn = FindViewById<Button>(Resource.Id.next);
        }

        /// <summary>
        /// Only opens the list. The cycle changes later, when OK is pressed in
        /// OnClickCycleDialogPositiveButton.
        /// </summary>
        public void OnClickCycleLayout(object sender, EventArgs e)
        {
            GATrackEvent("初回生理日入力（周期）", "クリック", "「○○日に１回くらい」", 1);
            //リストから選ぶダイアログを作成する
            dialog.Show();
        }

        /// <summary>
        /// Forwards initDto with the Cycle set by the latest selection. The button is enabled only
        /// after a selection, so Cycle has been set before this runs.
        /// </summary>
        public void OnClickCycleNextButton(object sender, EventArgs e)
        {
            GATrackEvent("初回生理日入力（周期）", "クリック", "「初回情報登録完了」へ遷移", 1);
            Intent intent = new Intent(this, typeof(FirstFlowFinishActivity));
            intent.PutExtra(InitData, JsonConverter.SerializeToString(initDto));
            //遷移画面：初回生理日入力（周期）画面
            intent.PutExtra("FromScreenType", (int)FirstFlowFinishActivity.FromScreenType.InputCycle);
            StartActivity(intent);
        }

        public void OnClickCycleDialogPositiveButton(object sender, DialogClickEventArgs e)
        {
            // Reads the checked row from the dialog's list at OK time, because the item-click
            // handler does nothing.
            selectedCycleDialogItemIndex = (sender as AlertDialog).ListView.CheckedItemPosition;

            // Pressing OK with nothing checked leaves Cycle, the label and the images unchanged.
            if (selectedCycleDialogItemIndex != -1)
            {
                this.someDaysTextView.Text = cycleDialogItem[selectedCycleDialogItemIndex] + "に1回くらい";
                // Example: index 3 is "27日". Substring(0, 2) gives "27", so Cycle becomes 27 and
                // the label reads 27日に1回くらい.
                initDto.Cycle = Int32.Parse(cycleDialogItem[selectedCycleDialogItemIndex].Substring(0, 2));

                this.oneMonthImageView.Visibility = ViewStates.Gone;
                this.twoMonthImageView.Visibility = ViewStates.Gone;
                this.someDaysImageView.Visibility = ViewStates.Visible;
                this.cycleNextBtn.SetBackgroundResource(Resource.Drawable.submit_green);
                this.cycleNextBtn.Enabled = true;

                GATrackEvent("初回生理日入力（周期）", "クリック", cycleDialogItem[selectedCycleDialogItemIndex] + "を選択した", 1);
            }
        }

        /// <summary>
        /// Back logs the same event as the home icon before the default back behaviour closes the
        /// screen.
        /// </summary>
        public override void OnBackPressed()
        {
            GATrackEvent("初回生理日入力（周期）", "クリック", "「初回生理日入力（２回目）」へ戻る", 1);
            base.OnBackPressed();
        }

    }
}
