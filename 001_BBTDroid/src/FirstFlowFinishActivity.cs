/*
 * Closes the first-run registration flow. OnCreate reads a JSON-encoded FirstFlowInitDto and an
 * origin code from the intent. The register button saves that data and then opens the sign-up web
 * view. Saving takes one of two paths: a recent date plus a cycle length, or two menstruation
 * dates. A database error stops the flow with a dialog instead of going on. The origin code
 * decides whether the action bar home control and the back key work, and which tracking label is
 * logged when leaving.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using BBTCore;
using Android.Text;
using Android.Content.PM;
using AlertDialog = Android.App.AlertDialog;

namespace BBT.Droid
{
    [Activity(Label = "@string/first_flow_finish_title", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = (ConfigChanges.Orientation | ConfigChanges.ScreenSize), Theme = "@style/CustomActivityTheme")]
    public class FirstFlowFinishActivity : BaseActivity
    {
        /// <summary>
        /// Intent extra key for the JSON form of FirstFlowInitDto, read in OnCreate.
        /// </summary>
        public const string InitData = "InitData";
        /// <summary>
        /// Used as the fragment tag of the no-network dialog in StartAuthActivity, not as a numeric
        /// dialog id.
        /// </summary>
        protected const string ValneVikLoginErrorId = "10002";
        /// <summary>
        /// Intent extra key for the int form of FromScreenType.
        /// </summary>
        public const string FromScreen = "FromScreenType";

        /// <summary>
        /// Compared as ints 0, 1 and 2 against the type field; any other value counts as an unknown
        /// origin.
        /// </summary>
        public enum FromScreenType
        {
            FirstMenstruation,
            SecondMenstruation,
            InputCycle
        };

        private FirstFlowInitDto initDto = new FirstFlowInitDto();
        private TextView lnlnAboutTextView;
        private Button firstFlowRegisterButton;
        /// <summary>
        /// Origin screen code taken from the FromScreen extra; it is 3 when the extra is absent.
        /// </summary>
        private int type;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.FirstFlowFinish);

            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayUseLogoEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);
            ActionBar.SetLogo(Resource.Drawable.ic_logo);

            // Must run before the Click handlers below are attached, because it assigns the view
            // fields they use.
            InitLayout();

            var stringExtra = Intent.GetStringExtra(FirstFlowFinishActivity.InitData);
            initDto = JsonConverter.DeserializeToObejct<FirstFlowInitDto>(stringExtra);
            // With no extra, the default 3 matches no FromScreenType member. OnResume then hides
            // the home and logo controls, and OnBackPressed ignores the back key.
            type = Intent.GetIntExtra(FromScreen, 3);

            firstFlowRegisterButton.Click += RegisterButtonClick;
            lnlnAboutTextView.Click += LnlnAboutClick;
        }

        protected override void OnResume()
        {
            base.OnResume();

            // 設定画面から登録フローに入った時
            SharedPreferencesManager.SaveIsStageSettingDialogBeShown(this, false);

            // Same unknown-origin test as in OnBackPressed; it undoes the home and logo settings
            // made in OnCreate.
            if (!type.Equals((int)FromScreenType.FirstMenstruation) &&
                !type.Equals((int)FromScreenType.SecondMenstruation) &&
                !type.Equals((int)FromScreenType.InputCycle))
            {
                ActionBar.SetDisplayHomeAsUpEnabled(false);
                ActionBar.SetDisplayShowHomeEnabled(false);
                ActionBar.SetDisplayUseLogoEnabled(false);
                ActionBar.SetHomeButtonEnabled(false);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            bool result = true;
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // The else branch covers InputCycle and also any unknown code, so both use the
                // cycle label.
                if (type.Equals((int)FromScreenType.FirstMenstruation))
                {
                    this.GATrackEvent(
                        "初回情報登録完了",
                        "クリック",
                        "「初回生理日入力（１回目）」へ戻る");
                }
                else if (type.Equals((int)FromScreenType.SecondMenstruation))
                {
                    this.GATrackEvent(
                        "初回情報登録完了",
                        "クリック",
                        "「初回生理日入力（２回目）」へ戻る");
                }
                else
                {
                    this.GATrackEvent(
                        "初回情報登録完了",
                        "クリック",
                        "「初回生理日入力（周期）」へ戻る");
                }

                // Closes this screen to go back to the previous input step; nothing has been saved
                // at this point.
                Finish();
                result = true;
            }

            return result;
        }

        private void LnlnAboutClick(object sender, EventArgs e)
        {
            this.GATrackEvent(
                "初回情報登録完了",
                "クリック",
                "「ルナルナIDとは」へ遷移");
            var intent = new Intent(this, typeof(IntroductionAboutLunaIDActivity));
            StartActivity(intent);
        }

        /// <summary>
        /// Chooses the save path from initDto. A set recent date with a positive cycle saves the
        /// date and the cycle as strings; for example, a cycle of 28 is passed as "28". A set date
        /// with a cycle of 0 or less saves the recent and earlier dates instead. A null initDto or
        /// an unset recent date skips saving, yet the sign-up flow still starts.
        /// </summary>
        private void RegisterButtonClick(object sender, EventArgs e)
        {
            if (initDto != null)
            {
                if (initDto.RecentMenstruationDate != DateUtils.NullDate && initDto.Cycle > 0)
                {
                    try
                    {
                        new InitialBootFacade().SaveMensAndCycle(DateUtils.StringFromDate(initDto.RecentMenstruationDate), initDto.Cycle.ToString());
                        // Notify flags are cleared and forecasts rescheduled only when the save
                        // above did not throw.
                        new HabituationFacade(new ValneVikInfoDao(this.ApplicationContext)).ClearAllNotifyFlag();
                        CustomAlarmManager.ScheduleForecastNotificationIfNeeded(this.ApplicationContext);
                    }
                    catch (SQLite.SQLiteException)
                    {
                        // Returning here keeps the user on this screen; StartAuthActivity is not
                        // reached after a failed write.
                        ShowDialog(NoMemoryAlertId);
                        return;
                    }
                }
                else if (initDto.RecentMenstruationDate != DateUtils.NullDate)
                {
                    try
                    {
                        new InitialBootFacade().SaveTwoMenstruationPeriod(initDto.RecentMenstruationDate, initDto.PastTwiceMenstruationDate);
                        new HabituationFacade(new ValneVikInfoDao(this.ApplicationContext)).ClearAllNotifyFlag();
                        CustomAlarmManager.ScheduleForecastNotificationIfNeeded(this.ApplicationContext);
                    }
                    catch (SQLite.SQLiteException)
                    {
                        ShowDialog(NoMemoryAlertId);
                        return;
                    }
                }
            }
            StartAuthActivity();
        }

        private void StartAuthActivity()
        {
            this.GATrackEvent(
                "初回情報登録完了",
                "クリック",
                "webview「ルナルナID新規作成」を起動");

            // With no network, only the error dialog is shown and the preference values below stay
            // unchanged.
            if (!NetworkInfoManager.IsValidNetworkStatus(ApplicationContext))
            {
                ShowDialog(
                    ValneVikLoginErrorId,
                    ValneVikResultHandler.GetDialogTitleForLogin(),
                    ValneVikResultHandler.GetDialogMessageForRegister(),
                    GetString(Resource.String.common_close)
                );
                return;
            }

            // OnResume sets this flag back to false when the user returns to this activity.
            SharedPreferencesManager.SaveIsStageSettingDialogBeShown(this, true);
            SharedPreferencesManager.SaveValneVikInitFlowType(this, ValneVikInitFlowType.NewAndUpdatRegistereUser);
            SharedPreferencesManager.SaveMergeValneVikDataCompleteFlag(this, false);

            // The sign-up URL is built from the client id stored in configuration under that key.
            string valneVikUrl = Const.GetLunaIdSignUpUrl(Settings.GetStringConfiguration(ApplicationContext, "AuthorizationProvider_ClientId"));
            LoginHelper.ClearCookies(this);

            Intent outIntent = new Intent(this, typeof(LoginWebViewActivity));
            outIntent.PutExtra("path", valneVikUrl);
            // FromWhere tells LoginWebViewActivity that it was started from the first-run flow.
            outIntent.PutExtra("FromWhere", (int)LoginWebViewActivity.FromWhereType.FirstFlow);
            StartActivity(outIntent);
        }

        /// <summary>
        /// Shows a one-button CustomDialogFragment under the given fragment tag. It is separate
        /// from the integer-id ShowDialog used for the storage error.
        /// </summary>
        private void ShowDialog(string tag, string title, string body, string positiveButtonText)
        {
            var dialog = new CustomDialogFragment
            {
                Arguments = CustomDialogFragment.CreateBundle(title, body, positiveButtonText)
            };
            dialog.Show(FragmentManager, tag);
        }

        private void InitLayout()
        {
            lnlnAboutTextView = FindViewById<TextView>(Resource.Id.lnln_about);
            // Wraps the string resource in an HTML u tag so the link text is shown underlined.
            lnlnAboutTextView.SetText(Html.FromHtml("<u>" + GetString(Resource.String.first_flow_finish_about_lnln) + "</u>"),
                TextView.BufferType.Normal);
            firstFlowRegisterButton = FindViewById<Button>(Resource.Id.first_flow_register_button);
        }

        public override void OnBackPressed()
        {
            // For an unknown origin code, the method returns without calling base, so the back key
            // does nothing here.
            if (!type.Equals((int)FromScreenType.FirstMenstruation) &&
                !type.Equals((int)FromScreenType.SecondMenstruation) &&
                !type.Equals((int)FromScreenType.InputCycle))
            {
                return;
            }

            if (type.Equals((int)FromScreenType.FirstMenstruation))
            {
                this.GATrackEvent(
                    "初回情報登録完了",
                    "クリック",
                    "「初回生理日入力（１回目）」へ戻る");
            }
            else if (type.Equals((int)FromScreenType.SecondMenstruation))
            {
                this.GATrackEvent(
                    "初回情報登録完了",
                    "クリック",
                    "「初回生理日入力（２回目）」へ戻る");
            }
            else
            {
                this.GATrackEvent(
                    "初回情報登録完了",
                    "クリック",
                    "「初回生理日入力（周期）」へ戻る");
            }
            // Called after logging, so the default back handling finishes the activity.
            base.OnBackPressed();
        }
    }
}
