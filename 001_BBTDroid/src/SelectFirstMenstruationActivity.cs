/*
 * Runs the first step of the first-run flow, where the user picks the most recent menstruation
 * date. A tap on the read-only date field opens a CustomDatePicker, and its positive button
 * validates the chosen date. An accepted date is shown in the field, stored in a FirstFlowInitDto
 * and enables the Next button. Next serializes the DTO to JSON, puts it in the intent under
 * InitData and starts SelectSecondMenstruationActivity.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using BBTCore;

namespace BBT.Droid
{
    [Activity(
        Label = "はじめて設定",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden,
        Theme = "@style/CustomActivityTheme")]
    public class SelectFirstMenstruationActivity : BaseActivity
    {
        /// <summary>
        /// Key of the intent extra that carries the serialized DTO; it is public so other
        /// activities can read the extra with the same key.
        /// </summary>
        public const string InitData = "InitData";

        private EditText firstMenstruationEditText;
        private CustomDatePicker picker;
        private Button nextButton;
        /// <summary>
        /// Collects the first-run answers; this screen fills in only RecentMenstruationDate.
        /// </summary>
        private FirstFlowInitDto initDto = new FirstFlowInitDto();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayUseLogoEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);
            ActionBar.SetLogo(Resource.Drawable.icon_actionbar);

            SetContentView(Resource.Layout.activity_first_flow_select_first_menstruation);

            firstMenstruationEditText = FindViewById<EditText>(Resource.Id.first_menstruation);
            // Made non-focusable so the field takes no typed input; its text only comes from the
            // picker.
            firstMenstruationEditText.Focusable = false;
            // The lambda reads the picker field at click time, so it works even though picker is
            // assigned two lines below.
            firstMenstruationEditText.Click += (a, b) => picker.Show();

            picker = new CustomDatePicker(this);
            picker.ClickPositive += OnClickMenstruationDialogPositiveButton;
            picker.ClickNegative += (a, b) => picker.Dismiss();

            nextButton = FindViewById<Button>(Resource.Id.next_button);
            // Stays disabled until a date passes validation, so the next screen never gets a DTO
            // without a date.
            nextButton.Enabled = false;
            nextButton.Click += OnClickNextButton;
        }

        private void OnClickMenstruationDialogPositiveButton(object sender, DateEventArgs e)
        {
            // A rejected date leaves the dialog open and the stored date unchanged; the toast text
            // depends on the range, so a date seven months back gets the past message and tomorrow
            // gets the forward message.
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

            // Picking again overwrites the shown text and the DTO date; the button stays enabled.
            firstMenstruationEditText.Text = DateUtils.StringFromDateJapanFormat(e.DraftDate);
            initDto.RecentMenstruationDate = e.DraftDate;
            nextButton.Enabled = true;

            picker.Dismiss();
        }

        private void OnClickNextButton(object sender, EventArgs e)
        {
            GATrackEvent(
                "初回生理日入力（１回目）",
                "クリック",
                "「初回生理日入力（２回目）」へ遷移", 1);

            var intent = new Intent(this, typeof(SelectSecondMenstruationActivity));
            // The DTO travels as a JSON string, so the receiving screen must deserialize it from
            // the same key.
            intent.PutExtra(InitData, JsonConverter.SerializeToString(initDto));
            StartActivity(intent);
        }

        /// <summary>
        /// Returns true for every item, so base handling never runs; only Home logs the event and
        /// closes the screen.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                GATrackEvent(
                    "初回生理日入力（１回目）",
                    "クリック",
                    "「ログイン確認」へ戻る", 1);

                Finish();
            }

            return true;
        }
    }
}
