/*
 * Home screen that shows the cycle forecast, chance of pregnancy, stage, latest ovulation, an
 * alert line and a dismissable reminder card, all read from the core facades each time the screen
 * resumes. OnCreate builds the views and the thermometer transfer, and shows the single start-up
 * prompt chosen for this process. It then reads the Splash extras, which either forward to the
 * graph or mark the background chain to run, and passes the intent data to the transfer. Because
 * the activity is SingleTask, later launches arrive through OnNewIntent, which swaps in the new
 * intent and repeats the extra and callback handling but not the prompt. A sync result or a resume
 * reloads the data, so the cards always reflect the local store.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using BBTCore;
using static BBTCore.HabituationFacade;
using static BBTCore.HomeFacade;

namespace BBT.Droid
{
    /// <summary>
    /// Home: the forecast, stage and reminder card from the core, and the one start-up prompt that
    /// BbtApplication chose. Splash's "startup" runs the background chain, "bbtgraph" opens the graph.
    /// </summary>
    [Activity(
        Label = "@string/home_title",
        LaunchMode = LaunchMode.SingleTask,
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden,
        Theme = "@style/CustomActivityTheme")]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = Const.OmronConnectReturnActivity_Home_Schema, DataHost = Const.OmronConnectReturnActivity_Home_Host)]
    public class HomeActivity : BaseMenuActivity
    {
        // Intent extra key; when it is true, OnCreate skips the start-up prompt, and when it is
        // missing it reads as false, so the prompt shows.
        public const string FromSaveDataAfterThermometerSelection = "FromSaveDataAfterThermometerSelection";

        private TextView alertTextView;
        private TextView nextMenstruationTextView;
        private TextView nextOvulationTextView;
        private TextView pregnancyPossibleTextView;
        private TextView stageTextView;
        private TextView recentOvulationTextView;
        private LinearLayout habituationLayout;
        private TextView habituationTextView;
        // Kind of card now on screen. It starts at None, so the first ShowHabituation never counts
        // a card as already shown. The close button saves the notify flag for this kind.
        private HabituationDetailType habituationType = HabituationDetailType.None;
        // Built once in OnCreate and handed each intent's data in both OnCreate and OnNewIntent,
        // because with SingleTask a later callback reaches this same instance.
        private OmronConnectTransfer omronTransfer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_home);

            PrepareMenuScreen();
            // The scheme and host are the same constants as the class's IntentFilter, so the
            // callback link comes back to this activity.
            omronTransfer = new OmronConnectTransfer(this, Const.OmronConnectReturnActivity_Home_Schema, Const.OmronConnectReturnActivity_Home_Host, null, null);
            PrepareThermoSyncButton(omronTransfer, false);

            alertTextView = FindViewById<TextView>(Resource.Id.home_alert);
            nextMenstruationTextView = FindViewById<TextView>(Resource.Id.home_next_menstruation);
            nextOvulationTextView = FindViewById<TextView>(Resource.Id.home_next_ovulation);
            pregnancyPossibleTextView = FindViewById<TextView>(Resource.Id.home_pregnancy_possible);
            stageTextView = FindViewById<TextView>(Resource.Id.home_stage);
            recentOvulationTextView = FindViewById<TextView>(Resource.Id.home_recent_ovulation);
            habituationLayout = FindViewById<LinearLayout>(Resource.Id.home_habituation_layout);
            habituationTextView = FindViewById<TextView>(Resource.Id.home_habituation_text);
            FindViewById<Button>(Resource.Id.home_habituation_close).Click += (a, b) =>
            {
                // Closing turns this kind of card off until the predictions change.
                new HabituationFacade(new ValneVikInfoDao(ApplicationContext)).SaveNotifyFlag(habituationType);
                habituationLayout.Visibility = ViewStates.Gone;
            };

            // Under the thermometer sync screen Home is only the screen to come back to, not a
            // start of the app, so no start-up prompt covers it.
            if (!Intent.GetBooleanExtra(FromSaveDataAfterThermometerSelection, false))
            {
                ShowStartUpPrompt();
            }
            HandleSplashExtras();
            // Runs after the extras are handled, on whatever Data the launching intent carries; a
            // callback through the IntentFilter brings its link here.
            omronTransfer.ReceiveCallback(Intent.Data);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // Replaces the stored intent so that HandleSplashExtras and any later read of Intent
            // see the new extras rather than those of the launch that created this instance.
            Intent = intent;
            HandleSplashExtras();
            omronTransfer.ReceiveCallback(intent.Data);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Reloading on every resume refreshes the cards after a return from screens that
            // change the records.
            LoadData();
            ShowThermoSyncButton();
            // The notice row's "N" badge: asked of the server each time Home comes to the front.
            System.Threading.Tasks.Task.Run(() =>
            {
                bool hasNew = NoticeActivity.CheckNewNotice(ApplicationContext);
                RunOnUiThread(() =>
                {
                    DisplayMenuNmark(hasNew);
                    menuView.DisplayNavigationNmark(hasNew);
                });
            });
        }

        // Whatever the sync result, the cards are refreshed from local data; the result itself is
        // not inspected.
        protected override void ReloadAllDataAfterSyncValneVik(ValneVikExecuteResult exexuteResult)
        {
            LoadData();
        }

        /// <summary>
        /// The background chain runs in OnResume of the top screen, as on a return from the
        /// background, so that the passcode holds the rest of it until the unlock: with the graph
        /// on top, the graph runs it (its startup extra), so a passcode screen lies on top of it.
        /// </summary>
        private void HandleSplashExtras()
        {
            // The graph extra wins when both extras are set: the startup flag goes along to
            // GraphActivity, which ORs it into ShouldDoBackgroundProcess itself, and Home does not
            // set it.
            if (Intent.GetBooleanExtra(SplashActivity.ExtraKeyBbtGraph, false))
            {
                StartActivity(new Intent(this, typeof(GraphActivity)).PutExtra(SplashActivity.StartUpExtraKey, Intent.GetBooleanExtra(SplashActivity.StartUpExtraKey, false)));
            }
            else if (Intent.GetBooleanExtra(SplashActivity.StartUpExtraKey, false))
            {
                BbtApplication.ShouldDoBackgroundProcess = true;
            }
        }

        /// <summary>
        /// BbtApplication picks the prompt once a process; it is shown once and then cleared.
        /// </summary>
        private void ShowStartUpPrompt()
        {
            // Read and reset before the switch, so a later OnCreate in the same process finds
            // None, matches no case and shows nothing.
            var viewType = BbtApplication.showingViewType;
            BbtApplication.showingViewType = BbtApplication.ViewTypes.None;
            switch (viewType)
            {
                case BbtApplication.ViewTypes.Tutorial:
                    // Saved before the dialog opens, so the state stays written even if the user
                    // leaves without tapping.
                    SharedPreferencesManager.SaveInitialStartOpenHome(ApplicationContext);
                    ShowPrompt(GetString(Resource.String.home_tutorial_message), null, null);
                    break;
                case BbtApplication.ViewTypes.SettingStageDialog:
                    // The stage screen records that it was shown and comes back through Splash. It
                    // lies on top, so it runs the start-up chain instead of Home.
                    StartActivity(new Intent(this, typeof(HopeStageSelectActivity)).PutExtra(SplashActivity.StartUpExtraKey, Intent.GetBooleanExtra(SplashActivity.StartUpExtraKey, false)));
                    // Clearing the extra on Home's own intent means HandleSplashExtras, which runs
                    // next, reads false and does not set ShouldDoBackgroundProcess here as well. A
                    // graph extra would then also forward a false startup flag.
                    Intent.PutExtra(SplashActivity.StartUpExtraKey, false);
                    break;
                case BbtApplication.ViewTypes.LunaIdAppealDialog:
                    // The time and the shown flag are both stored before the dialog appears. The
                    // register action opens the register screen with
                    // RegisterFromLunaIdAppealDialogKey set to true.
                    SharedPreferencesManager.SaveLunaIdAppealDialogLastDisplayedTime(ApplicationContext, DateTime.Now);
                    SharedPreferencesManager.SaveIsLunaIdAppealDialogBeShown(ApplicationContext);
                    ShowPrompt(GetString(Resource.String.home_lunaid_appeal_message), GetString(Resource.String.home_lunaid_appeal_register), () =>
                    {
                        var intent = new Intent(this, typeof(LunaIDRegisterActivity));
                        intent.PutExtra(LunaIDRegisterActivity.RegisterFromLunaIdAppealDialogKey, true);
                        StartActivity(intent);
                    });
                    break;
                case BbtApplication.ViewTypes.CarrierLoginStopCDialog:
                    // At most once a day.
                    if (SharedPreferencesManager.GetLastTimeShowCarrierDialog(ApplicationContext) != DateTime.Now.ToString("yyyy-MM-dd"))
                    {
                        SharedPreferencesManager.SaveLastTimeShowCarrierDialog(ApplicationContext);
                        ShowPrompt(GetString(Resource.String.home_carrier_stop_message), null, null);
                    }
                    break;
            }
        }

        // With a null actionText the dialog has one OK button, because NegativeText is null. With
        // actionText it has that button plus a close button. Either button dismisses the dialog,
        // and action runs only after a positive tap has dismissed it.
        private void ShowPrompt(string text, string actionText, Action action)
        {
            var dialog = new CustomDialog(this)
            {
                Text = text,
                PositiveText = actionText ?? GetString(Resource.String.common_ok_text),
                NegativeText = actionText == null ? null : GetString(Resource.String.common_close)
            };
            dialog.ClickPositive += (a, b) =>
            {
                dialog.Dismiss();
                action?.Invoke();
            };
            dialog.ClickNegative += (a, b) => dialog.Dismiss();
            dialog.Show();
        }

        private void LoadData()
        {
            var infoDao = new ValneVikInfoDao(ApplicationContext);
            var homeFacade = new HomeFacade(infoDao);
            try
            {
                MenstruationExpectedAlertType alertType;
                // The alert kind comes back through the out parameter and decides below which dto
                // dates may be shown.
                HomeDto dto = homeFacade.LoadExpectedData(out alertType);
                StageRangeDto.FourStageType stage = homeFacade.getStage();

                // GAManager reads these for its user properties.
                SharedPreferencesManager.SaveNextMenstruation(ApplicationContext, dto.NextMenstruation);
                SharedPreferencesManager.SaveAverageCycle(ApplicationContext, dto.AverageCycle);
                SharedPreferencesManager.SaveMenstruationDataCount(ApplicationContext, dto.MenstruationCount);
                SharedPreferencesManager.SaveFourStageType(ApplicationContext, stage);

                // Too few periods or an average outside 15-45 days leave nothing to forecast; a
                // cycle outside the stage table leaves the period date but no ovulation or chance.
                bool noForecast = alertType == MenstruationExpectedAlertType.NumberOfMenstruationIsShort
                    || alertType == MenstruationExpectedAlertType.InvalidAverageCycle1;
                bool noStageForecast = noForecast || alertType == MenstruationExpectedAlertType.InvalidAverageCycle2;
                nextMenstruationTextView.Text = noForecast ? GetString(Resource.String.home_no_date) : DateText(dto.NextMenstruation);
                // Worked case: for InvalidAverageCycle2, noForecast is false and noStageForecast
                // is true, so the period date shows while ovulation shows the no-date text and the
                // chance shows as unknown.
                nextOvulationTextView.Text = noStageForecast ? GetString(Resource.String.home_no_date) : DateText(dto.NextOvulation);
                pregnancyPossibleTextView.Text = GetString(noStageForecast ? Resource.String.home_possibility_unknown : PossibilityText(dto.PregnancyPossible));
                stageTextView.Text = GetString(StageText(stage));
                // Shown whatever the alert kind; a NullDate from the facade turns into the no-date
                // text through DateText.
                recentOvulationTextView.Text = DateText(homeFacade.GetRecentOvulation());
                ShowAlert(alertType);

                // Inside the try, so a database or core error from the reminder card goes to the
                // same handlers as the forecast.
                ShowHabituation(new HabituationFacade(infoDao));
            }
            catch (SQLite.SQLiteException)
            {
                // Views that were not yet set keep the text they had before the failure.
                ShowDialog(NoMemoryAlertId);
            }
            catch (Exception)
            {
                // The core throws for a pregnancy chance or stage it does not know.
                alertTextView.Text = GetString(Resource.String.home_alert_unexpected);
                alertTextView.Visibility = ViewStates.Visible;
                // Records the page-view key only for this catch; the SQLite path shows only the
                // dialog.
                GAManager.GetInstance(ApplicationContext).TrackPageViewByKey("home_error_unexpected");
            }
        }

        // Each of the four listed alert kinds shows its own text and records its own page-view
        // key. Any other kind hides the line. NextMenstruationOverToday shows the alert while the
        // dates above still display.
        private void ShowAlert(MenstruationExpectedAlertType alertType)
        {
            int text;
            string gaKey;
            switch (alertType)
            {
                case MenstruationExpectedAlertType.NumberOfMenstruationIsShort:
                    text = Resource.String.home_alert_menstruation_short;
                    gaKey = "home_error_pattern1";
                    break;
                case MenstruationExpectedAlertType.InvalidAverageCycle1:
                    text = Resource.String.home_alert_invalid_cycle1;
                    gaKey = "home_error_pattern2";
                    break;
                case MenstruationExpectedAlertType.InvalidAverageCycle2:
                    text = Resource.String.home_alert_invalid_cycle2;
                    gaKey = "home_error_pattern3";
                    break;
                case MenstruationExpectedAlertType.NextMenstruationOverToday:
                    text = Resource.String.home_alert_over_today;
                    gaKey = "home_error_pattern4";
                    break;
                default:
                    alertTextView.Visibility = ViewStates.Gone;
                    return;
            }
            alertTextView.Text = GetString(text);
            alertTextView.Visibility = ViewStates.Visible;
            GAManager.GetInstance(ApplicationContext).TrackPageViewByKey(gaKey);
        }

        private void ShowHabituation(HabituationFacade facade)
        {
            int diffDate;
            // The facade returns the card kind and, through diffDate, the day count that the
            // "before" texts format in.
            var type = facade.CheerHabituationDetailType(SharedPreferencesManager.GetHopeType(ApplicationContext), out diffDate);
            // The card shows at most once a day: a shown card stays while the data gives the same kind.
            bool isShown = habituationLayout.Visibility == ViewStates.Visible && type == habituationType;
            // Hidden when there is no kind, or when this kind is not already on screen and its
            // notify flag is off. After the close button hides a card, isShown is false, so the
            // card comes back only if CheckNotificationFlag(type) returns true.
            if (type == HabituationDetailType.None || !isShown && !facade.CheckNotificationFlag(type))
            {
                habituationLayout.Visibility = ViewStates.Gone;
                return;
            }

            switch (type)
            {
                case HabituationDetailType.MensOnTheDay:
                    habituationTextView.Text = GetString(Resource.String.home_habituation_mens_on_the_day);
                    break;
                case HabituationDetailType.MensFourDayBefore:
                case HabituationDetailType.MensDuringOneDayFromThreeDayBefore:
                    // diffDate fills the string's format item; the two kinds share one text and
                    // differ only in the number.
                    habituationTextView.Text = string.Format(GetString(Resource.String.home_habituation_mens_before), diffDate);
                    break;
                case HabituationDetailType.OvulOnTheDay:
                    habituationTextView.Text = GetString(Resource.String.home_habituation_ovul_on_the_day);
                    break;
                // Every kind not matched above uses the ovulation "before" text with diffDate.
                default:
                    habituationTextView.Text = string.Format(GetString(Resource.String.home_habituation_ovul_before), diffDate);
                    break;
            }
            // Kept so that the close button saves the flag for the kind shown, and so that the
            // next call can tell the same card is already up.
            habituationType = type;
            habituationLayout.Visibility = ViewStates.Visible;
        }

        private string DateText(DateTime date)
        {
            // NullDate stands for no date, so it shows the no-date text instead of a formatted
            // day.
            return date == DateUtils.NullDate ? GetString(Resource.String.home_no_date) : DateUtils.StringFromDateJapanFormat(date);
        }

        private int PossibilityText(MenstruationPossibilityType possibility)
        {
            switch (possibility)
            {
                case MenstruationPossibilityType.Low:
                    return Resource.String.home_possibility_low;
                case MenstruationPossibilityType.Middle:
                    return Resource.String.home_possibility_middle;
                case MenstruationPossibilityType.MiddleHigh:
                    return Resource.String.home_possibility_middle_high;
                case MenstruationPossibilityType.High:
                    return Resource.String.home_possibility_high;
                // Any value not listed maps to the unknown text rather than throwing.
                default:
                    return Resource.String.home_possibility_unknown;
            }
        }

        private int StageText(StageRangeDto.FourStageType stage)
        {
            switch (stage)
            {
                case StageRangeDto.FourStageType.StageBlue:
                    return Resource.String.home_stage_blue;
                case StageRangeDto.FourStageType.StagePink:
                    return Resource.String.home_stage_pink;
                case StageRangeDto.FourStageType.StageYellow:
                // Yellow and green share one text.
                case StageRangeDto.FourStageType.StageGreen:
                    return Resource.String.home_stage_yellow;
                // Any other stage, including none, gets the none text.
                default:
                    return Resource.String.home_stage_none;
            }
        }
    }
}
