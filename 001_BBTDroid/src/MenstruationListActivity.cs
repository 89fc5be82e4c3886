using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// The latest 12 period starts with the average interval. A start is added, or a listed one
    /// changed or deleted; a linked user's change goes to the service through
    /// ValneVikRecordFacade, the others are stored by MenstruationListFacade.
    /// </summary>
    [Activity(
        Label = "@string/menstruation_list_title",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden,
        Theme = "@style/CustomActivityTheme")]
    public class MenstruationListActivity : BaseMenuActivity
    {
        const int ItemDialogId = 30201;
        const int MessageDialogId = 30202;
        const string TitleArgsKey = "title";
        const string MessageArgsKey = "message";

        MenstruationListFacade menstruationListFacade;
        MenstruationListArrayAdapter adapter;

        /// <summary>
        /// The row tapped last, which the item dialog changes or deletes.
        /// </summary>
        MenstruationListDto selectedItem;

        bool IsLinked
        {
            get { return SharedPreferencesManager.GetClientToken(ApplicationContext) != null; }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_menstruation_list);

            PrepareMenuScreen();

            menstruationListFacade = new MenstruationListFacade(new ValneVikInfoDao(ApplicationContext));
            FindViewById<ListView>(Resource.Id.menstruation_list).ItemClick += (sender, e) =>
            {
                selectedItem = adapter[e.Position];
                ShowDialogWhenNotIsFinishing(ItemDialogId);
            };
            FindViewById<Button>(Resource.Id.menstruation_list_add).Click += (sender, e) => ShowDatePicker(null);
        }

        /// <summary>
        /// Shown anew on every resume, so periods changed on other screens show up.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            ShowList();
        }

        /// <summary>
        /// After a change the forecast alarms follow the new forecast, and the list is shown anew.
        /// </summary>
        void OnChanged()
        {
            CustomAlarmManager.ScheduleForecastNotificationIfNeeded(ApplicationContext);
            ShowList();
        }

        void ShowList()
        {
            adapter = new MenstruationListArrayAdapter(this, menstruationListFacade.GetDtoList());
            FindViewById<ListView>(Resource.Id.menstruation_list).Adapter = adapter;
            FindViewById<TextView>(Resource.Id.menstruation_list_average).Text =
                GetString(Resource.String.menstruation_list_average, menstruationListFacade.GetAvarageMenstruationInterval());
        }

        /// <summary>
        /// Picks the new start; oldData is the listed period to change, or null to add one.
        /// </summary>
        void ShowDatePicker(MenstruationListDto oldData)
        {
            var picker = new CustomDatePicker(this);
            picker.ClickPositive += (sender, e) =>
            {
                picker.Dismiss();
                SaveMenstruation(e.DraftDate.Date, oldData);
            };
            picker.ClickNegative += (sender, e) => picker.Dismiss();
            picker.Show();
            picker.UpdateDate(oldData == null ? DateTime.Today : oldData.StartDate);
        }

        void SaveMenstruation(DateTime registDay, MenstruationListDto oldData)
        {
            if (!CheckUtils.IsValidDate(registDay))
            {
                ShowResult(ValneVikExecuteResult.InvalidDateForSaveOrDelete);
                return;
            }

            if (IsLinked)
            {
                RunLinked(isValidNetwork => new ValneVikRecordFacade(new ValneVikInfoDao(ApplicationContext)).SaveMenstruation(isValidNetwork, registDay, oldData));
                return;
            }

            // Both refuse a day that already has a start.
            bool isSaved = oldData == null
                ? menstruationListFacade.SaveMenstruation(registDay)
                : menstruationListFacade.ModifyMenstruation(oldData.StartDate, registDay);
            if (!isSaved)
            {
                ShowResult(ValneVikExecuteResult.RegisterTargetMenstruationIsExist);
                return;
            }

            OnChanged();
        }

        void DeleteMenstruation(MenstruationListDto item)
        {
            if (IsLinked)
            {
                RunLinked(isValidNetwork => new ValneVikRecordFacade(new ValneVikInfoDao(ApplicationContext)).DeleteMenstruation(isValidNetwork, item.StartDate));
                return;
            }

            menstruationListFacade.DeleteMenstruation(item.StartDate);
            OnChanged();
        }

        /// <summary>
        /// Runs a service call off the UI thread; the list is shown again when the change is
        /// stored, also when only the forecasts failed.
        /// </summary>
        void RunLinked(Func<bool, ValneVikExecuteResult> call)
        {
            var loadingView = new LoadingView(this);
            loadingView.Show();
            Task.Run(() => call(NetworkInfoManager.IsValidNetworkStatus(ApplicationContext)))
                .ContinueWith(task => RunOnUiThread(() => loadingView.Dismiss(() =>
                {
                    var result = task.Result;
                    if (ValneVikResultHandler.IsSuccess(result) || result == ValneVikExecuteResult.GetExpectedDataIsFailed)
                    {
                        OnChanged();
                    }

                    if (!ValneVikResultHandler.IsSuccess(result))
                    {
                        ShowResult(result);
                    }
                })));
        }

        void ShowResult(ValneVikExecuteResult result)
        {
            var args = new Bundle();
            args.PutString(TitleArgsKey, ValneVikResultHandler.GetDialogTitleForMensList(result));
            args.PutString(MessageArgsKey, ValneVikResultHandler.GetDialogMessageForMensList(result));
            ShowDialogWhenNotIsFinishing(MessageDialogId, args);
        }

        protected override Dialog OnCreateDialog(int id, Bundle args)
        {
            switch (id)
            {
                case ItemDialogId:
                    var item = selectedItem;
                    var itemDialog = new CustomDialog(this)
                    {
                        Text = DateUtils.StringFromDateJapanFormat(item.StartDate),
                        PositiveText = GetString(Resource.String.menstruation_list_change),
                        NegativeText = GetString(Resource.String.menstruation_list_delete),
                    };
                    itemDialog.ClickPositive += (sender, e) =>
                    {
                        RemoveDialog(ItemDialogId);
                        ShowDatePicker(item);
                    };
                    itemDialog.ClickNegative += (sender, e) =>
                    {
                        RemoveDialog(ItemDialogId);
                        DeleteMenstruation(item);
                    };
                    itemDialog.CancelEvent += (sender, e) => RemoveDialog(ItemDialogId);
                    return itemDialog;

                case MessageDialogId:
                    var messageDialog = new CustomDialog(this)
                    {
                        Title = args.GetString(TitleArgsKey),
                        Text = args.GetString(MessageArgsKey),
                        PositiveText = GetString(Resource.String.common_close),
                    };
                    messageDialog.ClickPositive += (sender, e) => RemoveDialog(MessageDialogId);
                    messageDialog.CancelEvent += (sender, e) => RemoveDialog(MessageDialogId);
                    return messageDialog;

                default:
                    return base.OnCreateDialog(id, args);
            }
        }
    }
}
