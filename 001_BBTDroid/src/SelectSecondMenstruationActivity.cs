/*
 * Collects the date of the menstruation before the most recent one during first-time setup. A
 * FirstFlowInitDto arrives as JSON in the InitData extra and is updated when the CustomDatePicker
 * accepts a date. It is then passed on as JSON, either to FirstFlowFinishActivity through Next or
 * to InputCycleActivity through the unknown field. Next stays disabled until a date has been
 * accepted and stored, so within this screen the finish step is reached only with
 * PastTwiceMenstruationDate set here.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using BBTCore;

namespace BBT.Droid
{
    [Activity(
        Label = "はじめて設定",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden,
        Theme = "@style/CustomActivityTheme")]
    public class SelectSecondMenstruationActivity : BaseActivity
    {
        /// <summary>
        /// Extra key used both to read the incoming DTO and to pass it on to the next screen,
        /// always as a JSON-serialized FirstFlowInitDto.
        /// </summary>
        public const string InitData = "InitData";

        private EditText secondMenstruationEditText;
        private CustomDatePicker picker;
        private EditText unkownEditText;
        /// <summary>
        /// Held for the activity's lifetime, written by the date handler and serialized whenever
        /// another screen is started.
        /// </summary>
        private FirstFlowInitDto initDto;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayUseLogoEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);
            ActionBar.SetLogo(Resource.Drawable.icon_actionbar);

            SetContentView(Resource.Layout.activity_first_flow_select_second_menstruation);

            // 周期等初期化データ
            string jsonData = Intent.GetStringExtra(InitData);
            initDto = JsonConverter.DeserializeToObejct<FirstFlowInitDto>(jsonData);

            // If deserialization gives null, an empty DTO is used instead, so the handlers below
            // can write into it.
            if (initDto == null)
            {
                initDto = new FirstFlowInitDto();
            }

            secondMenstruationEditText = FindViewById<EditText>(Resource.Id.second_menstruation);
            // Not focusable, so a tap does not bring up the soft keyboard; the Click handler opens
            // the date picker instead.
            secondMenstruationEditText.Focusable = false;
            secondMenstruationEditText.Click += OnClickMenstruationEditText;

            unkownEditText = FindViewById<EditText>(Resource.Id.unkown);
            // Acts as a button that leaves for the cycle-input screen rather than as a text field.
            unkownEditText.Focusable = false;
            unkownEditText.Click += OnUnkonwEdit;

            // One picker is reused for every tap; the negative button only dismisses it and leaves
            // any previously stored date unchanged.
            picker = new CustomDatePicker(this);
            picker.ClickPositive += OnClickMenstruationDialogPositiveButton;
            picker.ClickNegative += (a, b) =>
            {
                picker.Dismiss();
            };

            var nextButton = FindViewById<Button>(Resource.Id.next_button);
            // Enabled only by OnClickMenstruationDialogPositiveButton once a date has been
            // accepted.
            nextButton.Enabled = false;
            nextButton.Click += OnClickNextButton;
        }

        private void OnClickMenstruationEditText(object sender, EventArgs e)
        {
            picker.Show();
        }

        private void OnClickMenstruationDialogPositiveButton(object sender, DateEventArgs e)
        {
            // A rejected date returns early and leaves the dialog open. The message depends on
            // direction: a draft seven months before today gets the past-limit text, and a draft
            // of tomorrow gets the future text.
            if (!CheckUtils.IsValidDate(e.DraftDate))
            {
                var text = "";

                if (e.DraftDate < DateTime.Today.AddMonths(-6))
                {
                    text = GetString(Resource.String.luna_invalid_pasttwice_menstruation_date_alert_message);
                }
                else if (e.DraftDate > DateTime.Today)
                {
                    text = GetString(Resource.String.luna_invalid_pasttwice_menstruation_date_alert_forward_message);
                }
                Toast.MakeText(this, text, ToastLength.Short).Show();
                return;
            }

            // The second date must differ from the RecentMenstruationDate already in the DTO; an
            // equal date is refused and the dialog stays open.
            if (initDto != null && initDto.RecentMenstruationDate == e.DraftDate)
            {
                Toast.MakeText(this, GetString(Resource.String.err_msg_same_recentmenstruation_date), ToastLength.Short).Show();
                return;
            }

            // The display and the DTO are updated together before Next is enabled and the dialog
            // is closed.
            secondMenstruationEditText.Text = DateUtils.StringFromDateJapanFormat(e.DraftDate);
            initDto.PastTwiceMenstruationDate = e.DraftDate;

            var button = FindViewById<Button>(Resource.Id.next_button);

            button.Enabled = true;

            picker.Dismiss();
        }

        private void OnClickNextButton(object sender, EventArgs e)
        {
            GATrackEvent(
                "初回生理日入力（２回目）",
                "クリック",
                "「初回情報登録完了」へ遷移", 1);

            var intent = new Intent(this, typeof(FirstFlowFinishActivity));
            // By now the DTO carries PastTwiceMenstruationDate, because Next can only be enabled
            // after a date is stored.
            intent.PutExtra(InitData, JsonConverter.SerializeToString(initDto));
            // Tells FirstFlowFinishActivity that the flow came from this screen.
            intent.PutExtra("FromScreenType", (int)FirstFlowFinishActivity.FromScreenType.SecondMenstruation);
            StartActivity(intent);
        }

        private void OnUnkonwEdit(object sender, EventArgs e)
        {
            GATrackEvent(
                "初回生理日入力（２回目）",
                "クリック",
                "「初回生理日入力（周期）」へ遷移", 1);

            var intent = new Intent(this, typeof(InputCycleActivity));
            // Passes the DTO as it currently stands, so a date picked earlier on this screen is
            // carried along too.
            intent.PutExtra(InitData, JsonConverter.SerializeToString(initDto));
            StartActivity(intent);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            bool result = true;
            // Home closes this screen. Every item reports handled (true) without calling the base
            // implementation.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                GATrackEvent(
                    "初回生理日入力（２回目）",
                    "クリック",
                    "「初回生理日入力（１回目）」へ戻る", 1);

                Finish();
                result = true;
            }

            return result;
        }
    }


}
