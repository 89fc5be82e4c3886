/*
 * Developer screen that generates sample records for five record types and either pushes them to
 * the ValneVik service through valneVikLogic or writes them to local storage, and that deletes
 * them again. Plus and minus buttons adjust per-type counters, whose values live as text in
 * TextViews. On save, each type in masterTypes gets a list of dates built from its counter and
 * radio groups, then becomes one send entity per type or one local DTO per date. Remote saves and
 * deletes run on a thread-pool task between valneVikFacade synchronizations. Local saves run on
 * the UI thread after a short delay. A shared non-cancelable progress dialog blocks the screen
 * until it is dismissed on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

using Android.App;
using Android.Content;
using Android.Util;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Android.Graphics.Drawables.Shapes;

using Java.Util.Concurrent.Atomic;

using Thread = System.Threading.Thread;
using BBTCore;

namespace BBT.Droid
{
    [Activity(Label = "MockCreateLinkData")]
    public class MockCreateLinkDataActivity : Activity
    {
        /// <summary>
        /// Dialog id passed to ShowDialog when no destination radio button is checked, and matched
        /// again in OnCreateDialog.
        /// </summary>
        private const int NotSelectSendTypeDlgId = 10000;

        /// <summary>
        /// Built once in OnCreate from the stored client token; every remote save and delete in
        /// this activity goes through it.
        /// </summary>
        private ValneVikLogic valneVikLogic;
        /// <summary>
        /// Runs the synchronization around remote saves and deletes, and on each pass of
        /// DeleteAllMens.
        /// </summary>
        private ValneVikFacade valneVikFacade;

        /// <summary>
        /// Shared by save and delete: each click creates a new dialog and overwrites this field,
        /// and the continuation dismisses whichever dialog the field holds when it runs.
        /// </summary>
        private ProgressDialog progressDialog;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.mock_create_link_data);

            valneVikLogic = new ValneVikLogic(SharedPreferencesManager.GetClientToken(this.ApplicationContext));
            valneVikFacade = new ValneVikFacade(new ValneVikInfoDao(this.ApplicationContext));

            this.InitializeView();
        }
        
        private void InitializeView()
        {
            // Days from six months ago to today, plus one, used as the cap for the four daily
            // counters; a 181-day span gives 182.
            var sixmonthsDiff = (DateTime.Today - DateTime.Today.AddMonths(-6)).Days + 1;

            // The menstruation counter steps by 1 up to 12; the four daily counters step by the
            // default 10 up to the six-month cap.
            this.SettingEvent(Resource.Id.MensDataCountTextView, Resource.Id.MensDataAddButton, Resource.Id.MensDataReduceButton, 12, 1);
            this.SettingEvent(Resource.Id.BbtDataCountTextView, Resource.Id.BbtDataAddButton, Resource.Id.BbtDataReduceButton, sixmonthsDiff);
            this.SettingEvent(Resource.Id.MenuDataCountTextView, Resource.Id.MenuDataAddButton, Resource.Id.MenuDataReduceButton, sixmonthsDiff);
            this.SettingEvent(Resource.Id.HealthDataCountTextView, Resource.Id.HealtDataAddButton, Resource.Id.HealthDataReduceButton, sixmonthsDiff);
            this.SettingEvent(Resource.Id.CommentDataCountTextView, Resource.Id.CommentDataAddButton, Resource.Id.CommentDataReduceButton, sixmonthsDiff);
                        
            FindViewById<Button>(Resource.Id.SaveButton).Click += new EventHandler(SaveButtonClicked);
            FindViewById<Button>(Resource.Id.DeleteButton).Click += new EventHandler(DeleteButtonClicked);
        }

        /// <summary>
        /// Wires one plus and one minus button to a counter whose value exists only as the TextView
        /// text, parsed with int.Parse on every click.
        /// </summary>
        private void SettingEvent(int countTextId, int addBtnId, int reduceBtnId, int maxValue, int stepValue = 10)
        {
            var countText = FindViewById<TextView>(countTextId);

            FindViewById<Button>(addBtnId).Click += (s, e) => {
                // Overshooting the cap parks the counter at maxValue + 1 rather than maxValue:
                // with cap 182 and step 10, 180 becomes 183; with cap 12 and step 1, 12 becomes
                // 13.
                var result = int.Parse(countText.Text) + stepValue > maxValue ? maxValue + 1 : int.Parse(countText.Text) + stepValue;
                countText.Text = result.ToString();
            };
            FindViewById<Button>(reduceBtnId).Click += (s, e) => {
                int result;
                // From the parked maxValue + 1, a daily counter drops to the multiple of 10 below
                // it (183 → floor(18.3) × 10 = 180), so later steps stay on tens; the menstruation
                // button skips this branch and just subtracts 1, so 13 becomes 12.
                if (((s as Button).Id != Resource.Id.MensDataReduceButton) && (int.Parse(countText.Text) == maxValue + 1))
                {
                    result = (int)Math.Floor(int.Parse(countText.Text) / 10.0f) * 10;
                }
                else
                {
                    // Otherwise subtract the step and clamp at 0, so 5 with step 10 becomes 0.
                    result = int.Parse(countText.Text) - stepValue < 0 ? 0 : int.Parse(countText.Text) - stepValue;
                }

                countText.Text = result.ToString();
            };
        }

        // 保存ボタン押下時
        private void SaveButtonClicked(object sender, EventArgs e)
        {
            var group = FindViewById<RadioGroup>(Resource.Id.SendTypeRadioGroup);
            // -1 means no destination is checked; the dialog is shown and nothing is saved.
            if (group.CheckedRadioButtonId == -1)
            {
                ShowDialog(NotSelectSendTypeDlgId);
                return;
            }

            progressDialog = new ProgressDialog(this);
            progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialog.SetCancelable(false);
            progressDialog.SetMessage("データ保存中...");
            progressDialog.Show();

            // ストレージ or API
            if (int.Parse(FindViewById<RadioButton>(group.CheckedRadioButtonId).Tag.ToString()) == 0)
            {
                // Destination tag 0 sends to the service: synchronize, save remotely, then
                // synchronize again, all off the UI thread.
                System.Threading.Tasks.Task.Factory.StartNew(() => {
                    valneVikFacade.SynchronizeWithValneVikData(NetworkInfoManager.IsValidNetworkStatus(this.ApplicationContext));
                }).ContinueWith((r) => {
                    // ContinueWith is given no options, so this continuation runs even if the
                    // first synchronization throws; SaveData runs here on a thread-pool thread.
                    this.SaveData();
                    valneVikFacade.SynchronizeWithValneVikData(NetworkInfoManager.IsValidNetworkStatus(this.ApplicationContext));
                    this.RunOnUiThread(() =>
                    {
                        progressDialog.Dismiss();
                    });
                });
            }
            else
            {
                // Any other tag saves locally; the 500 ms sleep only delays the work, which then
                // runs entirely on the UI thread.
                System.Threading.Tasks.Task.Factory.StartNew(() => { 
                    System.Threading.Thread.Sleep(500); 
                }).ContinueWith((r) => {
                    this.RunOnUiThread(() =>
                    {
                        // Every local record is written before the dialog is dismissed, so the
                        // spinner covers the whole write.
                        this.SaveData(true);
                        progressDialog.Dismiss();
                    });
                });
            }
        }
        /// <summary>
        /// Walks masterTypes in list order. With storageIsLocal false, it builds one send entity
        /// per type covering all its dates; with true, it writes one local record per date.
        /// </summary>
        private void SaveData(bool storageIsLocal = false)
        {
            this.masterTypes.ForEach((type) => {
                // 保存する日付のリストを作る
                var saveDate = this.GetSaveDate(type);
                if (!storageIsLocal)
                {
                    this.SaveValneVikData(type, this.CreateSendEntity(type, saveDate));
                }
                else
                {
                    saveDate.ForEach((date) => { this.SaveLocalData(type, this.CreateLocalEntity(type, date)); });
                }
            });
        }

        /// <summary>
        /// Builds one type's dates from its count and direction. Count 3 from today gives today,
        /// today-1, today-2. Count 3 not from today gives today-180, today-179, today-178.
        /// Menstruation with count 3 gives today, today-30, today-60. A count of 0 yields an empty
        /// list.
        /// </summary>
        private List<DateTime> GetSaveDate(Type type)
        {
            var ret = new List<DateTime>();
            int numOfSaveData; bool saveFromToday;
            this.GetNumOfSaveDataAndIsSaveFromToday(type, out numOfSaveData, out saveFromToday);
            var baseDate = saveFromToday ? DateTime.Today : DateTime.Today.AddDays(-180);
            var increment = saveFromToday ? -this.GetIncrementPerCount(type) : this.GetIncrementPerCount(type);
            for(int i = 0; i < numOfSaveData; i++)
            {
                ret.Add(baseDate.AddDays(increment * i));
            }
            return ret;
        }
        /// <summary>
        /// Menstruation dates are 30 days apart; every other type is daily.
        /// </summary>
        private int GetIncrementPerCount(Type type)
        {
            if (type == typeof(BBTCore.MenstruationMaster)) { return 30; }
            return 1;
        }

        /// <summary>
        /// Both outs start at 0 and false, so a type not listed here gets no dates.
        /// </summary>
        private void GetNumOfSaveDataAndIsSaveFromToday(Type type, out int numOfSaveData, out bool saveFromToday)
        {
            numOfSaveData = 0; saveFromToday = false;
            if (type == typeof(BBTCore.BbtMaster))
            {
                this.SelectSaveFromToday(Resource.Id.BBTSaveRadioGroup, Resource.Id.BbtDataCountTextView, out numOfSaveData, out saveFromToday);
            }
            else if (type == typeof(BBTCore.MenstruationMaster))
            {
                // Menstruation has no direction radio group and always counts back from today.
                numOfSaveData = int.Parse(FindViewById<TextView>(Resource.Id.MensDataCountTextView).Text);
                saveFromToday = true;
            }
            else if(type == typeof(BBTCore.DailyMemoMaster))
            {
                this.SelectSaveFromToday(Resource.Id.MenuSaveRadioGroup, Resource.Id.MenuDataCountTextView, out numOfSaveData, out saveFromToday);
            }
            else if (type == typeof(BBTCore.DailyHealthMaster))
            {
                this.SelectSaveFromToday(Resource.Id.HealthSaveRadioGroup, Resource.Id.HealthDataCountTextView, out numOfSaveData, out saveFromToday);
            }
            else if(type == typeof(BBTCore.DailyPlanMaster))
            {
                this.SelectSaveFromToday(Resource.Id.SaveRadioGroup, Resource.Id.CommentDataCountTextView, out numOfSaveData, out saveFromToday);
            }
        }

        private void SelectSaveFromToday(
            int radioGroupId, int textViewId, out int numOfSaveData, out bool saveFromToday)
        {
            numOfSaveData = 0; saveFromToday = false;
            var group = FindViewById<RadioGroup>(radioGroupId);
            // An unchecked direction group leaves the count at 0, so that type saves nothing even
            // when its counter is above zero.
            if (group.CheckedRadioButtonId == -1) { return; }

            numOfSaveData = int.Parse(FindViewById<TextView>(textViewId).Text);
            // Direction tag 0 counts back from today; any other tag counts forward from 180 days
            // ago.
            saveFromToday = (int.Parse(FindViewById<RadioButton>(group.CheckedRadioButtonId).Tag.ToString()) == 0);
        }

        /// <summary>
        /// Sends one entity to valneVikLogic with the master type as the generic argument; a null
        /// data list skips the call.
        /// </summary>
        private void SaveValneVikData(Type type, BaseValneVikSend sendData)
        {
            if (type == typeof(BBTCore.BbtMaster))
            {
                if (((ValneVikSendBbt)sendData).BbtDataList != null)
                {
                    this.valneVikLogic.SaveData<BbtMaster>(sendData);
                }
            }
            else if (type == typeof(BBTCore.MenstruationMaster))
            {
                if (((ValneVikSendMenstruation)sendData).MensDataList != null)
                {
                    this.valneVikLogic.SaveData<MenstruationMaster>(sendData);
                }
            }
            else if (type == typeof(BBTCore.DailyMemoMaster))
            {
                if (((ValneVikSendDailyMemo)sendData).MemoDataList != null)
                {
                    this.valneVikLogic.SaveData<DailyMemoMaster>(sendData);
                }
            }
            else if (type == typeof(BBTCore.DailyHealthMaster) || type == typeof(BBTCore.DailyPlanMaster))
            {
                // Health and plan entities are both daily events and share the DailyEventMaster
                // save; an empty event array is not sent.
                if (((ValneVikSendDailyEvent)sendData).EventDataList.Length > 0)
                {
                    this.valneVikLogic.SaveData<DailyEventMaster>(sendData);
                }
            }
        }

        /// <summary>
        /// Turns the date list into the send shape through each type's Dxo, using fixed sample
        /// values; an unmatched type returns null.
        /// </summary>
        private BaseValneVikSend CreateSendEntity(Type type, List<DateTime> saveDate)
        {
            BaseValneVikSend sendEntity = null;
            if (type == typeof(BBTCore.BbtMaster))
            {
                // Every BbtMaster gets 36.50, manual input and an empty model string.
                sendEntity = BbtMasterDxo.Convert(saveDate.ConvertAll<BbtMaster>(d => {
                    return new BbtMaster()
                    {
                        RecordDate = d,
                        Bbt = 36.50m,
                        InputType = Convert.ToInt32(LocalBbtInputType.Manual),
                        ModelInfo = string.Empty
                    };
                }));
            }
            else if (type == typeof(BBTCore.MenstruationMaster))
            {
                sendEntity = MenstruationMasterDxo.Convert(saveDate.ConvertAll<MenstruationMaster>(date => {
                    return new MenstruationMaster() { Start = date };
                }));
            }
            else if (type == typeof(BBTCore.DailyMemoMaster))
            {
                sendEntity = DailyMemoMasterDxo.Convert(saveDate.ConvertAll<DailyMemoMaster>(d => {
                    // The memo text is a fixed prefix plus the date string, so each memo differs
                    // per day.
                    return new DailyMemoMaster() { RecordDate = d, Memo = "こめんと：" + DateUtils.StringFromDate(d) };
                }));
            }
            else if (type == typeof(BBTCore.DailyHealthMaster))
            {
                // The service takes health records and sex flags as daily events; only the set flags are sent.
                DailyEventMasterDxo.SeparateUpdateDeleteList(DailyEventMasterDxo.ConvertToValneVikSendDailyEvent(saveDate.ConvertAll<DailyHealthMaster>(d => {
                    return new DailyHealthMaster()
                    {
                        RecordDate = d,
                        Drink = true,
                        Medicine = true,
                        TimeShifted = true,
                        StayingUp = true,
                        Ovulation = true,
                        OvulationChecker = "0"
                    };
                }), new List<DailyPlanMaster>()), out var update, out _);
                // Only the update half of the split is sent; the delete half is discarded.
                sendEntity = update;
            }
            else if (type == typeof(BBTCore.DailyPlanMaster))
            {
                // Plan records carry only the sex flag and are paired with an empty health list.
                DailyEventMasterDxo.SeparateUpdateDeleteList(DailyEventMasterDxo.ConvertToValneVikSendDailyEvent(new List<DailyHealthMaster>(), saveDate.ConvertAll<DailyPlanMaster>(d => {
                    return new DailyPlanMaster() { RecordDate = d, Sex = true };
                })), out var update, out _);
                sendEntity = update;
            }
            return sendEntity;
        }

        /// <summary>
        /// Writes one DTO through the local logic class for its type, creating a new logic instance
        /// on every call.
        /// </summary>
        private void SaveLocalData(Type type, RecordDto dto)
        {
            if (type == typeof(BBTCore.BbtMaster))
            {
                new TemperatureLogic().SaveOrEditWithCheck(DateUtils.StringFromDate(dto.Date), dto.Temperature, dto.InputType, dto.ModelInfo);
            }
            else if (type == typeof(BBTCore.MenstruationMaster))
            {
                // Only a DTO marked as menstruation is written; a failure is logged to the console
                // and swallowed, so the remaining dates are still saved.
                if (dto.Menstruation)
                {
                    try
                    {
                        new MenstruationLogic().SaveOrEdit(dto.Date);
                        Console.WriteLine("生理日追加:" + dto.Date.ToShortDateString());
                    }
                    catch (Exception)
                    {
                        Console.WriteLine("生理日の保存に失敗.");
                    }
                }
            }
            else if(type == typeof(BBTCore.DailyMemoMaster))
            {
                new CommentLogic().SaveOrEdit(dto.Date, dto.Comment);
            }
            else if (type == typeof(BBTCore.DailyHealthMaster) || type == typeof(BBTCore.DailyPlanMaster))
            {
                // Health and plan DTOs are built identically, so each date in both lists reaches
                // ConditionLogic once per type.
                new ConditionLogic().SaveOrEdit(
                    dto.Date, dto.Medicine, dto.Drink, dto.TimeLag, dto.Late, dto.Sex, dto.Ovulation, dto.OvulationChecker,
                    dto.AbnormalBlood, dto.AbdominalPain, dto.MenstrualPain, dto.OvulationPain, dto.LeukorrheaQuantity, dto.LeukorrheaViscosity, dto.LeukorrheaColor);
            }
        }

        /// <summary>
        /// Fills a DTO for one date with sample values; fields not set here keep what the RecordDto
        /// constructor gives them.
        /// </summary>
        private RecordDto CreateLocalEntity(Type type, DateTime saveDate)
        {
            var dto = new RecordDto(saveDate);
            if (type == typeof(BBTCore.BbtMaster))
            {
                // A new generator per call, seeded from the current tick count cast to int.
                Random rnd = new Random((int)DateTime.Now.Ticks);
                // Next(355, 375) returns 355 to 374, so the value is 35.5 to 37.4, formatted with
                // two decimals; 362 becomes 36.20 in the current culture's format.
                dto.Temperature = (rnd.Next(355, 375) * 0.1).ToString("F");
                // Input type is 0 or 1; only 1 gets a model string.
                dto.InputType = rnd.Next(0, 2);
                dto.ModelInfo = dto.InputType > 0 ? "HT201" : null;
            }
            else if(type == typeof(BBTCore.MenstruationMaster))
            {
                dto.Menstruation = true;
            }
            else if(type == typeof(BBTCore.DailyMemoMaster))
            {
                // The comment ends with a timestamp to the millisecond, unlike the date-based memo
                // text used for remote saves.
                dto.Comment = "コメント" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
            }
            else if(type == typeof(BBTCore.DailyHealthMaster) || type == typeof(BBTCore.DailyPlanMaster))
            {
                // Only these five flags are set; the other ConditionLogic arguments keep their
                // constructor values.
                dto.Drink = true;
                dto.Late = true;
                dto.Medicine = true;
                dto.TimeLag = true;
                dto.Sex = true;
            }
            return dto;
        }

        // 削除ボタン押下時
        private void DeleteButtonClicked(object sender, EventArgs e)
        {
            // Deleting always targets the service; unlike SaveButtonClicked, no destination is
            // checked.
            progressDialog = new ProgressDialog(this);
            progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            progressDialog.SetCancelable(false);
            progressDialog.SetMessage("データ削除中...");
            progressDialog.Show();

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // First synchronization, on a thread-pool thread, before anything is deleted.
                this.valneVikFacade.SynchronizeWithValneVikData(NetworkInfoManager.IsValidNetworkStatus(this.ApplicationContext));
            }).ContinueWith((r) =>
            {
                // 同期完了後に削除処理
                this.DeleteData();
                // Second synchronization after the deletes; like the save path, this continuation
                // runs even if the first synchronization threw.
                this.valneVikFacade.SynchronizeWithValneVikData(NetworkInfoManager.IsValidNetworkStatus(this.ApplicationContext));
                this.RunOnUiThread(() =>
                {
                    progressDialog.Dismiss();
                });
            });
        }

        /// <summary>
        /// For each type, reads the local records, splits them by age and sends up to two delete
        /// requests; menstruation records then go through the repeating DeleteAllMens.
        /// </summary>
        private void DeleteData()
        {
            this.masterTypes.ForEach((type) => {
                var list = new List<LocalMasterBase>();
                var remainList = new List<LocalMasterBase>();
                var entityList = this.GetEntityList(type);
                this.GetDividedList(type, entityList, ref list, ref remainList);
                // Each non-empty batch is its own request; an empty batch sends nothing.
                if (list.Count != 0) this.DeleteData(type, this.ConvertToDeleteJson(type, list));
                if (remainList.Count != 0) this.DeleteData(type, this.ConvertToDeleteJson(type, remainList));
            });

            this.DeleteAllMens();
        }

        /// <summary>
        /// Loads every local record of the type as LocalMasterBase; an unknown type yields an empty
        /// list.
        /// </summary>
        private List<LocalMasterBase> GetEntityList(Type type)
        {
            if (type == typeof(BBTCore.BbtMaster)) {
                return new BbtMasterLogic().Get().Cast<LocalMasterBase>().ToList();
            } else if (type == typeof(BBTCore.MenstruationMaster)) {
                return new MenstruationMasterLogic().Get().Cast<LocalMasterBase>().ToList();
            } else if (type == typeof(BBTCore.DailyMemoMaster)) {
                return new DailyMemoMasterLogic().Get().Cast<LocalMasterBase>().ToList();
            } else if (type == typeof(BBTCore.DailyHealthMaster)) {
                return new DailyHealthMasterLogic().Get().Cast<LocalMasterBase>().ToList();
            } else if (type == typeof(BBTCore.DailyPlanMaster)) {
                return new DailyPlanMasterLogic().Get().Cast<LocalMasterBase>().ToList();
            }
            return new List<LocalMasterBase>();
        }

        /// <summary>
        /// Menstruation records all go into list1, and list2 stays the list passed in. Other types
        /// split by GetDate: today-90 and later, including future dates, go into list1; dates
        /// strictly between today-180 and today-90 go into list2. A record at or before today-180
        /// lands in neither and is not deleted.
        /// </summary>
        private void GetDividedList(Type type, List<LocalMasterBase> entityList, ref List<LocalMasterBase> list1, ref List<LocalMasterBase> list2)
        {
            if (type == typeof(BBTCore.MenstruationMaster))
            {
                list1 = entityList;
            }
            else
            {
                list1 = entityList.FindAll((entity) => { return DateTime.Today.AddDays(-90) <= entity.GetDate(); });
                list2 = entityList.FindAll((entity) => { return DateTime.Today.AddDays(-180) < entity.GetDate() && entity.GetDate() < DateTime.Today.AddDays(-90); });
            }
        }

        /// <summary>
        /// Collects the dates to delete: Start for menstruation, GetDate for every other type.
        /// </summary>
        private ValneVikDelete ConvertToDeleteJson(Type type, List<LocalMasterBase> list)
        {
            List<DateTime> convertedList;
            if (type == typeof(BBTCore.MenstruationMaster))
            {
                convertedList = list.Cast<MenstruationMaster>().ToList().ConvertAll<DateTime>((e) => { return e.Start; });
            }
            else
            {
                convertedList = list.ConvertAll<DateTime>((e) => { return e.GetDate(); });
            }

            // Only BbtMaster deletes carry Version V1; the others leave Version at its default.
            if (type == typeof(BBTCore.BbtMaster))
            {
                return new ValneVikDelete()
                {
                    DateList = convertedList.ToArray(),
                    Version = ValneVikApiUrlCreator.Version.V1
                };
            }

            return new ValneVikDelete()
            {
                DateList = convertedList.ToArray()
            };
        }

        private void DeleteData(Type type, ValneVikDelete deleteList)
        {
            if (type == typeof(BBTCore.BbtMaster))
            {
                this.valneVikLogic.DeleteData<BbtMaster>(deleteList);
            }
            else if (type == typeof(BBTCore.MenstruationMaster))
            {
                this.valneVikLogic.DeleteData<MenstruationMaster>(deleteList);
            }
            else if (type == typeof(BBTCore.DailyMemoMaster))
            {
                this.valneVikLogic.DeleteData<DailyMemoMaster>(deleteList);
            }
            else if (type == typeof(BBTCore.DailyHealthMaster) || type == typeof(BBTCore.DailyPlanMaster))
            {
                // A day's event with every flag cleared: its delete list names every property.
                DailyEventMasterDxo.SeparateUpdateDeleteList(DailyEventMasterDxo.ConvertToValneVikSendDailyEvent(new List<DailyHealthMaster>(),
                    deleteList.DateList.Select(d => new DailyPlanMaster { RecordDate = d }).ToList()), out _, out var delete);
                // Health and plan both build plan records from the dates and send the delete half
                // through DeleteDailyEventData, whichever of the two types asked.
                this.valneVikLogic.DeleteDailyEventData(delete);
            }
        }

        /// <summary>
        /// Repeats fetch, delete and synchronize until the local menstruation list comes back
        /// empty. The loop ends only once a synchronization after a delete has removed those
        /// records locally.
        /// </summary>
        private void DeleteAllMens()
        {
            var flag = true;
            while (flag)
            {
                var list = new List<LocalMasterBase>();
                var remainList = new List<LocalMasterBase>();
                var entityList = this.GetEntityList(typeof(BBTCore.MenstruationMaster));
                this.GetDividedList(typeof(BBTCore.MenstruationMaster), entityList, ref list, ref remainList);
                if (list.Count != 0)
                {
                    this.DeleteData(typeof(BBTCore.MenstruationMaster), this.ConvertToDeleteJson(typeof(BBTCore.MenstruationMaster), list));
                }
                else
                {
                    flag = false;
                }
                // Synchronization runs on every pass, including the last one after an empty fetch.
                this.valneVikFacade.SynchronizeWithValneVikData(NetworkInfoManager.IsValidNetworkStatus(this.ApplicationContext));
            }
        }

        /// <summary>
        /// Managed-dialog callback: Android calls it the first time ShowDialog uses an id and
        /// reuses the returned dialog afterwards.
        /// </summary>
        protected override Dialog OnCreateDialog(int id, Bundle args)
        {
            if (id == NotSelectSendTypeDlgId)
            {
                // ダイアログ
                CustomDialog dialog = new CustomDialog(this);
                dialog.Text = "送り先が選択されていません";
                dialog.PositiveText = "OK";
                dialog.ClickPositive += (s, e) =>
                {
                    // DismissDialog hides the dialog but keeps it for the next ShowDialog with
                    // this id.
                    DismissDialog(id);
                };
                return dialog;
            }

            return base.OnCreateDialog(id, args);
        }
        /// <summary>
        /// This order is the order of saves and deletes: BbtMaster, MenstruationMaster,
        /// DailyHealthMaster, DailyPlanMaster, DailyMemoMaster.
        /// </summary>
        private List<Type> masterTypes = new List<Type>()
        {
            typeof(BBTCore.BbtMaster),
            typeof(BBTCore.MenstruationMaster),
            typeof(BBTCore.DailyHealthMaster),
            typeof(BBTCore.DailyPlanMaster),
            typeof(BBTCore.DailyMemoMaster)
        };
    }
}
