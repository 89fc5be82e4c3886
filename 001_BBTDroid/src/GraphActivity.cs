using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using BBTCore;

namespace BBT.Droid
{
    /// <summary>
    /// The graph page in a WebView. The page asks JSBridge for its data and reports the day it is
    /// scrolled to; entering or changing that day opens the record screen, deleting it clears the
    /// day's records.
    /// </summary>
    [Activity(
        Label = "@string/graph_title",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden,
        Theme = "@style/CustomActivityTheme")]
    public class GraphActivity : BaseMenuActivity
    {
        public const string GraphUrl = "file:///android_asset/graph.html";

        const int DeleteDialogId = 30101;
        const int MessageDialogId = 30102;
        const string TitleArgsKey = "title";
        const string MessageArgsKey = "message";

        WebView webView;
        GraphFacade graphFacade;
        readonly GraphLogic graphLogic = new GraphLogic();

        /// <summary>
        /// The day of the date bar, moved by the page's scrolling.
        /// </summary>
        DateTime currentDate = DateTime.Today;

        bool IsLinked
        {
            get { return SharedPreferencesManager.GetClientToken(ApplicationContext) != null; }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_graph);
            // Opened by Home for a cold start's deep link: the start-up chain runs here, on top.
            BbtApplication.ShouldDoBackgroundProcess |= Intent.GetBooleanExtra(SplashActivity.StartUpExtraKey, false);

            PrepareMenuScreen();

            graphFacade = new GraphFacade(new ValneVikInfoDao(ApplicationContext));
            var bridge = new JSBridge();
            SetGraphDataEvents(bridge, graphFacade);
            bridge.GetCurrentDay += (sender, e) => e.DraftDate = currentDate;
            bridge.OnScroll += (sender, e) =>
            {
                e.IsValidTerm = graphLogic.IsValidDay(e.DraftDate);
                if (e.IsValidTerm)
                {
                    currentDate = e.DraftDate;
                    RunOnUiThread(ShowDateBar);
                }
            };
            bridge.OnLoadStatusData += (sender, e) =>
            {
                var status = graphFacade.LoadStatusData(e.Date);
                status.Day = e.Date;
                e.StatusData = JsonConverter.SerializeToString(status);
            };
            bridge.ClickInsert += (sender, e) => RunOnUiThread(() => StartActivity(RecordActivity.CreateIntent(this, currentDate)));
            bridge.ClickUpdate += (sender, e) => RunOnUiThread(() => StartActivity(RecordActivity.CreateIntent(this, currentDate)));
            bridge.ClickDelete += (sender, e) => RunOnUiThread(() => ShowDialogWhenNotIsFinishing(DeleteDialogId));
            bridge.GetGraphOutPutMinDay += (sender, e) => e.DraftDate = GraphOutPutActivity.GetMinDate(this);
            // Nothing is bought in this app, so the page gets an empty purchase list.
            bridge.GetPurchaseFlag += (sender, e) => e.AllData = "[]";

            webView = FindViewById<WebView>(Resource.Id.graph_webview);
            webView.Settings.JavaScriptEnabled = true;
            webView.AddJavascriptInterface(bridge, "JSBridge");
            webView.LoadUrl(GraphUrl);

            FindViewById<Button>(Resource.Id.graph_output_button).Click += (sender, e) => StartActivity(typeof(GraphOutPutActivity));
            ShowDateBar();
        }

        /// <summary>
        /// Back from the record screen the page is loaded again, so it asks for the data anew.
        /// </summary>
        protected override void OnRestart()
        {
            base.OnRestart();
            webView.LoadUrl(GraphUrl);
        }

        /// <summary>
        /// The graph's data as the page asks for it, also for the graph of GraphOutPutActivity:
        /// temperatures, icons and period marks from half a year back to 45 days ahead, and the
        /// latest and next period.
        /// </summary>
        public static void SetGraphDataEvents(JSBridge bridge, GraphFacade graphFacade)
        {
            var graphLogic = new GraphLogic();
            bridge.OnLoadData += (sender, e) =>
            {
                // Invalid days give the range's defaults.
                var from = graphLogic.GetForwardDay(DateUtils.NullDate);
                var to = graphLogic.GetNextday(DateUtils.NullDate);
                e.AllData = "{\"ChartData\":" + JsonConverter.SerializeToString(graphLogic.GetTemperatureList(from, to))
                    + ",\"IconData\":" + JsonConverter.SerializeToString(graphFacade.GetIconPlotData(from, to))
                    + ",\"MenstruationData\":" + JsonConverter.SerializeToString(graphFacade.GetMestruationRelatedAreaData()) + "}";
            };
            bridge.OnLoadPeriodData += (sender, e) => e.AllData = JsonConverter.SerializeToString(graphFacade.GetPeriod());
        }

        void ShowDateBar()
        {
            FindViewById<TextView>(Resource.Id.graph_date).Text = DateUtils.StringFromDateJapanFormat(currentDate);
        }

        /// <summary>
        /// Clears the day: a linked user's day is cleared on the service, as saving it empty from the
        /// record screen would.
        /// </summary>
        void DeleteDay()
        {
            var date = currentDate;
            if (!IsLinked)
            {
                graphFacade.DeleteAllData(date);
                OnDeleted(date);
                return;
            }

            var loadedData = new RecordFacade().LoadDataWithDate(date);
            var emptyData = new RecordDto(date)
            {
                Temperature = "",
                Comment = "",
                InputType = loadedData.InputType,
                ModelInfo = loadedData.ModelInfo,
                MenstruationEnd = loadedData.MenstruationEnd,
                PreviousStartDate = loadedData.PreviousStartDate,
            };
            // Comparing sets the change flags the save sends by.
            if (loadedData == emptyData)
            {
                return;
            }

            var loadingView = new LoadingView(this);
            loadingView.Show();
            Task.Run(() => new ValneVikRecordFacade(new ValneVikInfoDao(ApplicationContext))
                .SaveRecord(NetworkInfoManager.IsValidNetworkStatus(ApplicationContext), emptyData))
                .ContinueWith(task => RunOnUiThread(() => loadingView.Dismiss(() =>
                {
                    var result = task.Result;
                    if (ValneVikResultHandler.IsSuccess(result) || result == ValneVikExecuteResult.GetExpectedDataIsFailed)
                    {
                        OnDeleted(date);
                    }

                    if (!ValneVikResultHandler.IsSuccess(result))
                    {
                        var args = new Bundle();
                        args.PutString(TitleArgsKey, ValneVikResultHandler.GetDialogTitleForGraph(result));
                        args.PutString(MessageArgsKey, ValneVikResultHandler.GetDialogMessageForGraph(result));
                        ShowDialogWhenNotIsFinishing(MessageDialogId, args);
                    }
                })));
        }

        void OnDeleted(DateTime date)
        {
            BbtApplication.LastEditRecordDate.Date = date;
            CustomAlarmManager.ScheduleForecastNotificationIfNeeded(ApplicationContext);
            webView.LoadUrl(GraphUrl);
        }

        protected override Dialog OnCreateDialog(int id, Bundle args)
        {
            switch (id)
            {
                case DeleteDialogId:
                    var deleteDialog = new CustomDialog(this)
                    {
                        Text = GetString(Resource.String.graph_delete_message),
                        PositiveText = GetString(Resource.String.graph_delete_positive),
                        NegativeText = GetString(Resource.String.cancel),
                    };
                    deleteDialog.ClickPositive += (sender, e) =>
                    {
                        RemoveDialog(DeleteDialogId);
                        DeleteDay();
                    };
                    deleteDialog.ClickNegative += (sender, e) => RemoveDialog(DeleteDialogId);
                    return deleteDialog;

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
