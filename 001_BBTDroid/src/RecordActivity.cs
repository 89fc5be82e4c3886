/*
 * Edits one day's record. OnCreate loads the day from RecordFacade, fills the temperature field
 * and switches, and keeps the loaded record as the baseline. A temperature passed in the intent
 * replaces the stored one on screen and brings its input type and model info. ReadInput turns the
 * screen back into a RecordDto, and ConfirmDiscard and Save compare that with the baseline. Save
 * checks date and temperature, then stores records of unlinked users through RecordFacade and
 * sends those of linked users through ValneVikRecordFacade on a background task. The message,
 * discard and login dialogs are managed dialogs whose arguments travel in Bundles.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// One day's record: temperature, period start and end, condition flags and comment. A linked
    /// user's changes go to the service through ValneVikRecordFacade, the others are stored on the
    /// phone by RecordFacade.
    /// </summary>
    [Activity(
        Label = "@string/record_title",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden,
        Theme = "@style/CustomActivityTheme")]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = Const.OmronConnectReturnActivity_Record_Schema, DataHost = Const.OmronConnectReturnActivity_Record_Host)]
    public class RecordActivity : BaseMenuActivity
    {
        // Keys of the extras that the static factories write and OnCreate reads.
        const string ExtraDate = "date";
        const string ExtraThermoDataEmpty = "thermoDataEmpty";
        const string ExtraTemperature = "temperature";
        const string ExtraInputType = "inputType";
        const string ExtraModelInfo = "modelInfo";

        // Request code for CommentActivity, matched in OnActivityResult.
        const int CommentRequestCode = 1;
        // Managed dialog ids for OnCreateDialog. The three keys below carry MessageDialogId's
        // arguments.
        const int MessageDialogId = 30001;
        const int DiscardDialogId = 30002;
        const int MenstruationEndDialogId = 30003;
        const string TitleArgsKey = "title";
        const string MessageArgsKey = "message";
        const string FinishArgsKey = "finish";

        // True from OnCreate until OnDestroy. It is static, so it can be read without an instance.
        public static bool IsValidActivity { get; private set; }

        readonly RecordFacade recordFacade = new RecordFacade();
        // The day as loaded. ReadInput starts from a clone of it, and comparing with it decides
        // whether anything changed.
        RecordDto loadedData;
        // Current comment text. It is replaced when CommentActivity returns a result, and
        // ReadInput copies it into the record.
        string comment;

        /// <summary>
        /// The temperature as first shown with its source; a different text is typed by hand.
        /// </summary>
        string shownTemperature;
        // Source input type and model info that go with shownTemperature while the temperature is
        // left as shown.
        int shownInputType;
        string shownModelInfo;
        // Set when the intent carried a reading. A save then records today as the last thermometer
        // sync.
        bool isThermoData;

        /// <summary>
        /// What the discard question goes on to when it is answered yes: back, or the transfer.
        /// </summary>
        Action discardedLeave;

        public static Intent CreateIntent(Context context, DateTime date)
        {
            // The date travels as a string, and OnCreate parses it back.
            var intent = new Intent(context, typeof(RecordActivity));
            intent.PutExtra(ExtraDate, DateUtils.StringFromDate(date));
            return intent;
        }

        /// <summary>
        /// Today's record, telling the user that the thermometer had no new reading.
        /// </summary>
        public static Intent CreateThermoDataEmptyIntent(Context context, bool isThermoDataEmpty)
        {
            var intent = new Intent(context, typeof(RecordActivity));
            intent.PutExtra(ExtraThermoDataEmpty, isThermoDataEmpty);
            return intent;
        }

        /// <summary>
        /// The reading's day, with the reading filled in as the temperature.
        /// </summary>
        public static Intent CreateTemperatureIntent(Context context, Temperature temperature)
        {
            // Temperature, input type and model info go as extras. OnCreate takes the presence of
            // the temperature extra as the sign of a reading.
            var intent = CreateIntent(context, temperature.Day.Date);
            intent.PutExtra(ExtraTemperature, temperature.ParseString());
            intent.PutExtra(ExtraInputType, temperature.InputType);
            intent.PutExtra(ExtraModelInfo, temperature.ModelInfo);
            return intent;
        }

        bool IsLinked
        {
            // Read anew on each use, so it follows a login or logout while the screen is open.
            get { return SharedPreferencesManager.GetClientToken(ApplicationContext) != null; }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_record);

            PrepareMenuScreen();
            IsValidActivity = true;

            var date = DateUtils.DateFromString(Intent.GetStringExtra(ExtraDate));
            // When the parsed date equals DateUtils.NullDate, today's record is loaded.
            // CreateThermoDataEmptyIntent puts no date extra.
            loadedData = recordFacade.LoadDataWithDate(date == DateUtils.NullDate ? DateTime.Today : date);

            // Example: opened from CreateTemperatureIntent with "36.52", the field shows 36.52
            // with the extra's input type (0 if absent) and model info, even when the day already
            // had a stored temperature. Otherwise the stored values are shown.
            isThermoData = Intent.GetStringExtra(ExtraTemperature) != null;
            shownTemperature = isThermoData ? Intent.GetStringExtra(ExtraTemperature) : loadedData.Temperature;
            shownInputType = isThermoData ? Intent.GetIntExtra(ExtraInputType, 0) : loadedData.InputType;
            shownModelInfo = isThermoData ? Intent.GetStringExtra(ExtraModelInfo) : loadedData.ModelInfo;
            comment = loadedData.Comment;

            FindViewById<TextView>(Resource.Id.record_date).Text = DateUtils.StringFromDateJapanFormat(loadedData.Date);
            FindViewById<EditText>(Resource.Id.record_temperature).Text = shownTemperature;
            SetChecked(Resource.Id.record_menstruation, loadedData.Menstruation);
            SetChecked(Resource.Id.record_menstruation_end, loadedData.MenstruationEnd);
            SetChecked(Resource.Id.record_sex, loadedData.Sex);
            SetChecked(Resource.Id.record_medicine, loadedData.Medicine);
            SetChecked(Resource.Id.record_drink, loadedData.Drink);
            SetChecked(Resource.Id.record_time_lag, loadedData.TimeLag);
            SetChecked(Resource.Id.record_late, loadedData.Late);
            SetChecked(Resource.Id.record_ovulation, loadedData.Ovulation);
            SetChecked(Resource.Id.record_abnormal_blood, loadedData.AbnormalBlood);
            SetChecked(Resource.Id.record_abdominal_pain, loadedData.AbdominalPain);
            SetChecked(Resource.Id.record_menstrual_pain, loadedData.MenstrualPain);
            SetChecked(Resource.Id.record_ovulation_pain, loadedData.OvulationPain);
            FindViewById<TextView>(Resource.Id.record_comment).Text = comment;

            // The end of a period is kept by the service only: a linked user sets it on a day after
            // a period start, others are offered to log in.
            var menstruationEnd = FindViewById<Switch>(Resource.Id.record_menstruation_end);
            // Linked users can use the switch only when the record has a previous start date.
            // Unlinked users can always touch it, so the handler below can offer login.
            menstruationEnd.Enabled = !IsLinked || loadedData.PreviousStartDate != DateUtils.NullDate;
            menstruationEnd.CheckedChange += delegate
            {
                if (menstruationEnd.Checked && !IsLinked)
                {
                    // Setting it back fires CheckedChange again, but Checked is then false, so the
                    // handler does nothing more.
                    menstruationEnd.Checked = false;
                    ShowDialog(MenstruationEndDialogId);
                }
            };

            FindViewById<TextView>(Resource.Id.record_comment).Click += (sender, e) =>
            {
                // The comment is edited in CommentActivity and comes back through
                // OnActivityResult.
                var intent = new Intent(this, typeof(CommentActivity));
                intent.PutExtra(CommentActivity.ExtraComment, comment);
                StartActivityForResult(intent, CommentRequestCode);
            };
            FindViewById<Button>(Resource.Id.record_save).Click += (sender, e) => Save();

            // Only a notice; the record loads as usual.
            if (Intent.GetBooleanExtra(ExtraThermoDataEmpty, false))
            {
                Toast.MakeText(this, GetString(Resource.String.record_thermo_data_empty), ToastLength.Short).Show();
            }

            // The callback's record screen was loaded before the transfer, so it opens again.
            var omronTransfer = new OmronConnectTransfer(this, Const.OmronConnectReturnActivity_Record_Schema, Const.OmronConnectReturnActivity_Record_Host, null, () =>
            {
                StartActivity(typeof(RecordActivity));
                Finish();
            });
            PrepareThermoSyncButton(omronTransfer, true);
            // Intent.Data carries the return URI when the OMRON connect record scheme matched this
            // activity's intent filter.
            omronTransfer.ReceiveCallback(Intent.Data);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            IsValidActivity = false;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == CommentRequestCode && resultCode == Result.Ok)
            {
                // A missing extra becomes an empty comment, not null.
                comment = data.GetStringExtra(CommentActivity.ExtraComment) ?? "";
                FindViewById<TextView>(Resource.Id.record_comment).Text = comment;
            }
        }

        /// <summary>
        /// Leaving with unsaved changes asks first.
        /// </summary>
        public override void OnBackPressed()
        {
            // The base back behaviour is passed as the action. It runs at once when nothing
            // changed, or later from the discard dialog.
            ConfirmDiscard(base.OnBackPressed);
        }

        /// <summary>
        /// With unsaved changes, leave runs when the user agrees to discard them.
        /// </summary>
        protected override void ConfirmDiscard(Action leave)
        {
            // The record read from the screen is compared with the baseline. When they are equal
            // there is nothing to lose, and leave runs at once.
            if (loadedData != ReadInput())
            {
                GAManager.GetInstance(ApplicationContext).TrackPageViewByKey("record_delete_editing_dialog");
                // Kept in a field because the dialog is built later from its id and cannot take
                // the action as an argument.
                discardedLeave = leave;
                ShowDialog(DiscardDialogId);
                return;
            }

            leave();
        }

        RecordDto ReadInput()
        {
            // Starting from a clone keeps the fields the screen does not show, such as the date
            // and previous start date, as loaded.
            var editData = (RecordDto)loadedData.Clone();
            // Trimmed so surrounding spaces alone do not count as a change. A null text becomes
            // empty.
            editData.Temperature = (FindViewById<EditText>(Resource.Id.record_temperature).Text ?? "").Trim();
            // Any difference from the shown text marks a manual entry and drops the model info.
            // Example: a thermometer value "36.50" retyped as "36.55" gives Manual with no model
            // info, while leaving "36.50" keeps the thermometer's type and model.
            bool isTypedByHand = editData.Temperature != shownTemperature;
            editData.InputType = isTypedByHand ? (int)LocalBbtInputType.Manual : shownInputType;
            editData.ModelInfo = isTypedByHand ? null : shownModelInfo;
            editData.Menstruation = IsChecked(Resource.Id.record_menstruation);
            editData.MenstruationEnd = IsChecked(Resource.Id.record_menstruation_end);
            editData.Sex = IsChecked(Resource.Id.record_sex);
            editData.Medicine = IsChecked(Resource.Id.record_medicine);
            editData.Drink = IsChecked(Resource.Id.record_drink);
            editData.TimeLag = IsChecked(Resource.Id.record_time_lag);
            editData.Late = IsChecked(Resource.Id.record_late);
            editData.Ovulation = IsChecked(Resource.Id.record_ovulation);
            // The checker result only goes with an ovulation mark.
            editData.OvulationChecker = editData.Ovulation ? loadedData.OvulationChecker : null;
            editData.AbnormalBlood = IsChecked(Resource.Id.record_abnormal_blood);
            editData.AbdominalPain = IsChecked(Resource.Id.record_abdominal_pain);
            editData.MenstrualPain = IsChecked(Resource.Id.record_menstrual_pain);
            editData.OvulationPain = IsChecked(Resource.Id.record_ovulation_pain);
            editData.Comment = comment;
            return editData;
        }

        /// <summary>
        /// The checks RecordFacade.Result names, as the core's own checked saves make them.
        /// </summary>
        static RecordFacade.Result CheckInput(RecordDto editData)
        {
            // The date is checked first. The temperature is checked only when one is entered, so
            // an empty field passes. Example: "36.5x" fails the style check, while a well-formed
            // value outside CheckUtils' range fails as InvalidTemperature.
            if (!CheckUtils.IsValidDate(editData.Date))
            {
                return RecordFacade.Result.InvalidDay;
            }

            if (editData.Temperature != "")
            {
                if (!CheckUtils.IsValidTemperatureStyle(editData.Temperature))
                {
                    return RecordFacade.Result.InvalidTemperatureStyle;
                }

                if (!CheckUtils.IsValidTemperature(ParseUtils.DecimalParse(editData.Temperature)))
                {
                    return RecordFacade.Result.InvalidTemperature;
                }
            }

            return RecordFacade.Result.Success;
        }

        void Save()
        {
            var editData = ReadInput();
            var check = CheckInput(editData);
            // An invalid day uses the service's invalid-date title and message. Both temperature
            // failures share one generic message.
            if (check == RecordFacade.Result.InvalidDay)
            {
                ShowMessage(ValneVikResultHandler.GetDialogTitleForRecord(ValneVikExecuteResult.InvalidDateForSaveOrDelete),
                    ValneVikResultHandler.GetDialogMessageForRecord(ValneVikExecuteResult.InvalidDateForSaveOrDelete), false);
                return;
            }

            if (check != RecordFacade.Result.Success)
            {
                GAManager.GetInstance(ApplicationContext).TrackPageViewByKey("record_bbt_error_dialog");
                ShowMessage(null, GetString(Resource.String.record_bbt_error_message), false);
                return;
            }

            // Comparing also sets the change flags that the linked save sends by.
            if (loadedData == editData)
            {
                Finish();
                return;
            }

            // Unlinked records are stored on the phone at once, on the UI thread.
            if (!IsLinked)
            {
                recordFacade.SaveData(editData);
                OnSaved(editData);
                return;
            }

            // The loading view covers the screen while the service is called. The network state is
            // read on the background task and passed along.
            var loadingView = new LoadingView(this);
            loadingView.Show();
            Task.Run(() => new ValneVikRecordFacade(new ValneVikInfoDao(ApplicationContext))
                .SaveRecord(NetworkInfoManager.IsValidNetworkStatus(ApplicationContext), editData))
                .ContinueWith(task => RunOnUiThread(() => loadingView.Dismiss(() =>
                {
                    // Runs on the UI thread after the loading view is dismissed.
                    var result = task.Result;
                    if (ValneVikResultHandler.IsSuccess(result))
                    {
                        OnSaved(editData);
                        return;
                    }

                    // Here the record is stored and only the forecasts are behind.
                    bool isSaved = result == ValneVikExecuteResult.GetExpectedDataIsFailed;
                    // In that case the edited date is noted as with a full save, and closing the
                    // message closes the screen. Any other failure keeps the screen open with the
                    // edits.
                    if (isSaved)
                    {
                        BbtApplication.LastEditRecordDate.Date = editData.Date;
                    }
                    ShowMessage(ValneVikResultHandler.GetDialogTitleForRecord(result), ValneVikResultHandler.GetDialogMessageForRecord(result), isSaved);
                })));
        }

        void OnSaved(RecordDto editData)
        {
            // Notes the edited date and lets CustomAlarmManager schedule the forecast notification
            // when needed. It also marks today as the last thermometer sync when the record came
            // from a reading, then closes.
            BbtApplication.LastEditRecordDate.Date = editData.Date;
            CustomAlarmManager.ScheduleForecastNotificationIfNeeded(ApplicationContext);
            if (isThermoData)
            {
                SharedPreferencesManager.SaveLastThermoSyncDate(ApplicationContext, DateTime.Today);
            }
            Finish();
        }

        void ShowMessage(string title, string message, bool finishOnClose)
        {
            // Managed dialogs receive their content only through the Bundle, so the title, the
            // message and whether to close afterwards are stored there.
            var args = new Bundle();
            args.PutString(TitleArgsKey, title);
            args.PutString(MessageArgsKey, message);
            args.PutBoolean(FinishArgsKey, finishOnClose);
            ShowDialogWhenNotIsFinishing(MessageDialogId, args);
        }

        protected override Dialog OnCreateDialog(int id, Bundle args)
        {
            switch (id)
            {
                case MessageDialogId:
                    var messageDialog = new CustomDialog(this)
                    {
                        Title = args.GetString(TitleArgsKey),
                        Text = args.GetString(MessageArgsKey),
                        PositiveText = GetString(Resource.String.common_close),
                    };
                    // Closing by the button or by cancel both remove the dialog and, when
                    // finishOnClose was set, close the screen.
                    bool finishOnClose = args.GetBoolean(FinishArgsKey, false);
                    EventHandler close = (sender, e) =>
                    {
                        // RemoveDialog drops the cached dialog, so the next message is built from
                        // new arguments.
                        RemoveDialog(MessageDialogId);
                        if (finishOnClose)
                        {
                            Finish();
                        }
                    };
                    messageDialog.ClickPositive += close;
                    messageDialog.CancelEvent += close;
                    return messageDialog;

                case DiscardDialogId:
                    var discardDialog = new CustomDialog(this)
                    {
                        Text = GetString(Resource.String.record_discard_message),
                        PositiveText = GetString(Resource.String.record_discard_positive),
                        NegativeText = GetString(Resource.String.cancel),
                    };
                    discardDialog.ClickPositive += (sender, e) =>
                    {
                        // The dialog is removed first, then the stored leave action runs.
                        RemoveDialog(DiscardDialogId);
                        discardedLeave();
                    };
                    // Cancel only closes the question; the edits stay.
                    discardDialog.ClickNegative += (sender, e) => RemoveDialog(DiscardDialogId);
                    return discardDialog;

                case MenstruationEndDialogId:
                    // The login screens come back to a new record screen, so this one closes.
                    var loginDialog = new CustomDialog(this)
                    {
                        Text = GetString(Resource.String.record_menstruation_end_alert_message),
                        PositiveText = GetString(Resource.String.record_menstruation_end_alert_login),
                        NegativeText = GetString(Resource.String.record_menstruation_end_alert_register),
                    };
                    loginDialog.ClickPositive += (sender, e) =>
                    {
                        RemoveDialog(MenstruationEndDialogId);
                        var intent = new Intent(this, typeof(LunaIDLoginActivity));
                        intent.PutExtra(LunaIDLoginActivity.LoginFromMenstruationEndInputAlert, true);
                        StartActivity(intent);
                        Finish();
                    };
                    loginDialog.ClickNegative += (sender, e) =>
                    {
                        RemoveDialog(MenstruationEndDialogId);
                        var intent = new Intent(this, typeof(LunaIDRegisterActivity));
                        intent.PutExtra(LunaIDRegisterActivity.RegisterFromMenstruationEndInputAlert, true);
                        StartActivity(intent);
                        Finish();
                    };
                    // Cancelling only closes the dialog; the switch was already set back.
                    loginDialog.CancelEvent += (sender, e) => RemoveDialog(MenstruationEndDialogId);
                    return loginDialog;

                default:
                    return base.OnCreateDialog(id, args);
            }
        }

        // Both helpers assume the id names a Switch in the layout.
        bool IsChecked(int id)
        {
            return FindViewById<Switch>(id).Checked;
        }

        void SetChecked(int id, bool isChecked)
        {
            FindViewById<Switch>(id).Checked = isChecked;
        }
    }
}
