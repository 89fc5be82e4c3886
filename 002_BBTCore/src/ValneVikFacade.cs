/*
 * Keeps the app's own tables and the service-mirror tables in step with the link service, and
 * carries out the merge wizard's upload. Pulls go through ReceiveAllData, which compares each
 * category's server time with the stored one and calls ReceiveData to replace that category's
 * tables; callers wrap this in a TransactionScope and TransactionMasterScope pair and commit only
 * on success. Uploads fill the shared saveDataEntities dictionary, which is cleared before each
 * batch, then call SendSaveData, whose operators read the pending entities back through
 * GetSaveDataEntities. Period uploads delete and then register, and a repair record in
 * BbtTempMasterDatabase bridges that gap so ExecuteDataRepair can finish a cut-off upload. Each
 * step returns a ValneVikExecuteResult, and the first failing step ends the method with that
 * value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SQLite;

namespace BBTCore
{
    /// <summary>
    /// Sync between the local databases and the link service. BbtDatabase holds what the screens
    /// show, BbtMasterDatabase mirrors the service; a pull writes both, the merge wizard reads both.
    /// </summary>
    public class ValneVikFacade
    {
        /// <summary>
        /// The service categories, as the last-modified and data-exists APIs name them.
        /// </summary>
        private const string DataTypes = "Menstruation,Bbt,DailyEvent,Memo";

        /// <summary>
        /// Supplies the client token at construction and records connection results and setting
        /// resets after syncs.
        /// </summary>
        public ValneVikInfoLogic valneVikInfoLogic;
        /// <summary>
        /// Created once in the constructor from the token read then, and shared with every operator
        /// in the operators table.
        /// </summary>
        public ValneVikLogic valneVikLogic;
        /// <summary>
        /// Logic objects over the app tables (temperature, period, comment, condition) and their
        /// master-table counterparts; they are public and assignable, so the instances used can be
        /// replaced after construction.
        /// </summary>
        public BbtMasterLogic bbtMasterLogic = new BbtMasterLogic();
        public TemperatureLogic temperatureLogic = new TemperatureLogic();
        public MenstruationMasterLogic menstruationMasterLogic = new MenstruationMasterLogic();
        public MenstruationLogic menstruationLogic = new MenstruationLogic();
        public DailyMemoMasterLogic dailyMemoMasterLogic = new DailyMemoMasterLogic();
        public CommentLogic commentLogic = new CommentLogic();
        public DailyPlanMasterLogic dailyPlanMasterLogic = new DailyPlanMasterLogic();
        public DailyHealthMasterLogic dailyHealthMasterLogic = new DailyHealthMasterLogic();
        public ConditionLogic conditionLogic = new ConditionLogic();
        public ExpectedMasterLogic expectedMasterLogic = new ExpectedMasterLogic();
        public PastPregnancyPossibleMasterLogic pastPregnancyPossibleMasterLogic = new PastPregnancyPossibleMasterLogic();
        public PastOvulationMasterLogic pastOvulationMasterLogic = new PastOvulationMasterLogic();
        public PeriodStagePeriodMasterLogic periodStagePeriodMasterLogic = new PeriodStagePeriodMasterLogic();
        public LastModifiedMasterLogic lastModifiedMasterLogic = new LastModifiedMasterLogic();
        public ValneVikMergeLogic valneVikMergeLogic = new ValneVikMergeLogic();

        /// <summary>
        /// One operator per master type.
        /// </summary>
        protected Dictionary<Type, IValneVikDomainOperator> operators;

        /// <summary>
        /// Wire entities waiting for upload per master type, read by the operators through
        /// GetSaveDataEntities.
        /// </summary>
        private readonly Dictionary<Type, List<ValneVikTwoWayData>?> saveDataEntities = new Dictionary<Type, List<ValneVikTwoWayData>?>();

        /// <summary>
        /// Master type behind each merge data type whose app records merge day by day; menstruation
        /// is merged by the user's selection instead.
        /// </summary>
        private static readonly Dictionary<ValneVikMergeDataType, Type> dailyMergeMasterTypes = new Dictionary<ValneVikMergeDataType, Type>
        {
            { ValneVikMergeDataType.Bbt, typeof(BbtMaster) },
            { ValneVikMergeDataType.Sex, typeof(DailyPlanMaster) },
            { ValneVikMergeDataType.Condition, typeof(DailyHealthMaster) },
            { ValneVikMergeDataType.Comment, typeof(DailyMemoMaster) },
        };

        /// <summary>
        /// Order matters here: valneVikLogic needs the client token from valneVikInfoLogic, and
        /// each operator receives this facade together with the same valneVikLogic.
        /// </summary>
        public ValneVikFacade(IValneVikInfoDao dao)
        {
            valneVikInfoLogic = new ValneVikInfoLogic(dao);
            valneVikLogic = new ValneVikLogic(valneVikInfoLogic.GetClientToken());
            // BbtMaster, DailyMemoMaster and DailyEventMaster are the types SendLocalData uploads,
            // and MenstruationMaster is the one SendMenstruation uploads; GetMergedData and
            // GetLocalDataBy also borrow these operators for conversion.
            operators = new Dictionary<Type, IValneVikDomainOperator>
            {
                { typeof(BbtMaster), new BbtMasterOperator(this, valneVikLogic) },
                { typeof(MenstruationMaster), new MenstruationMasterOperator(this, valneVikLogic) },
                { typeof(DailyMemoMaster), new DailyMemoMasterOperator(this, valneVikLogic) },
                { typeof(DailyPlanMaster), new DailyPlanMasterOperator(this, valneVikLogic) },
                { typeof(DailyHealthMaster), new DailyHealthMasterOperator(this, valneVikLogic) },
                { typeof(DailyEventMaster), new DailyEventMasterOperator(this, valneVikLogic) },
            };
        }

        #region sync

        /// <summary>
        /// Pulls what changed on the service into both databases, refreshes the forecasts when
        /// something was pulled, and hands the profiles to the callbacks.
        /// </summary>
        public virtual ValneVikExecuteResult SyncData(bool isValidNetwork, Action<ProfileDto>? saveProfileAction, Action<CustomProfileDto>? saveCustomProfileAction, Action<int>? progressAction)
        {
            // The connection result is recorded as failed first, so every early return leaves it
            // failed; only a fully successful run writes true at the end.
            valneVikInfoLogic.SaveConnectionResultToValneVik(false);
            if (!isValidNetwork)
            {
                return ValneVikExecuteResult.NetworkError;
            }

            // Progress goes 10 before the pull, 60 after it and 100 on success; nothing further is
            // reported when a step fails.
            progressAction?.Invoke(10);
            // true is passed because the network was already checked above.
            var result = SynchronizingDataFromValneVik(true, saveProfileAction, saveCustomProfileAction);
            progressAction?.Invoke(60);
            // Only a result that IsLocalDataNotLatest accepts leads to the forecast refresh and
            // the app-setting reset; a pull that found nothing newer skips the eight forecast
            // requests.
            if (ValneVikResultHandler.IsLocalDataNotLatest(result))
            {
                // This is a second pair of transactions, because the pull's own pair was already
                // committed inside SynchronizingDataFromValneVik; a forecast failure here discards
                // only the forecast writes.
                using (var scope = new TransactionScope())
                using (var masterScope = new TransactionMasterScope())
                {
                    // result is overwritten, so after a successful refresh the caller gets Success
                    // rather than the pull's outcome.
                    result = UpdateExpectedData();
                    if (!ValneVikResultHandler.IsSuccess(result))
                    {
                        // Returning inside the using skips both Commit calls, and
                        // TransactionScope.Dispose then rolls back.
                        return result;
                    }

                    scope.Commit();
                    masterScope.Commit();
                }

                // Runs after both commits and outside the transactions.
                valneVikInfoLogic.ResetAppSettingByMenstruationUpdated();
            }

            // Reached with a pull or profile failure that did not enter the refresh branch, or
            // with the refresh result.
            if (!ValneVikResultHandler.IsSuccess(result))
            {
                return result;
            }

            progressAction?.Invoke(100);
            // Only this point records a successful connection.
            valneVikInfoLogic.SaveConnectionResultToValneVik(true);
            return result;
        }

        /// <summary>
        /// Pulls every category whose service time is newer than the stored one. Returns
        /// UpdateMenstruationData when periods were pulled, LocalDataIsNotLatest when only other
        /// data was, Success when nothing was newer; forecasts are left to the caller.
        /// </summary>
        public virtual ValneVikExecuteResult SynchronizingDataFromValneVik(bool isValidNetwork, Action<ProfileDto>? saveProfileAction, Action<CustomProfileDto>? saveCustomProfileAction)
        {
            if (!isValidNetwork)
            {
                return ValneVikExecuteResult.NetworkError;
            }

            ValneVikExecuteResult result;
            // A single pair of transactions around every category, so a failure in one category
            // rolls back the app-table writes of the categories pulled before it.
            using (var scope = new TransactionScope())
            using (var masterScope = new TransactionMasterScope())
            {
                // isSaveLocal true and isForce false: only categories newer on the service are
                // pulled, into both databases, and their server times are stored.
                result = ReceiveAllData(true, false);
                // Outcomes that report newer data pass on to the commit just like Success.
                if (!ValneVikResultHandler.IsSuccess(result) && !ValneVikResultHandler.IsLocalDataNotLatest(result))
                {
                    return result;
                }

                scope.Commit();
                masterScope.Commit();
            }

            // Profiles are fetched after the commit and outside the transactions, so a profile
            // failure does not undo the pulled data.
            var profileResult = ReceiveProfileData(saveProfileAction, saveCustomProfileAction);
            // The pull outcome is returned unless the profile step failed, which lets SyncData
            // still decide on the forecast refresh.
            return ValneVikResultHandler.IsSuccess(profileResult) ? result : profileResult;
        }

        /// <summary>
        /// Reloads every category into the master tables only, so the merge screens show the
        /// service's current data; the app's own tables stay untouched.
        /// </summary>
        public virtual ValneVikExecuteResult SynchronizeWithValneVikData(bool isValidNetwork)
        {
            if (!isValidNetwork)
            {
                return ValneVikExecuteResult.NetworkError;
            }

            using (var masterScope = new TransactionMasterScope())
            {
                // isSaveLocal false and isForce true: every category is read again, but no time is
                // stored because SaveLastModifiedDate runs only with isSaveLocal, so a later pull
                // still compares against the old stored times.
                var result = ReceiveAllData(false, true);
                if (!ValneVikResultHandler.IsSuccess(result) && !ValneVikResultHandler.IsLocalDataNotLatest(result))
                {
                    return result;
                }

                masterScope.Commit();
            }

            // Any outcome that passed is flattened to Success.
            return ValneVikExecuteResult.Success;
        }

        /// <summary>
        /// Refreshes the forecast masters. Opens no transaction: callers wrap it in theirs.
        /// </summary>
        public virtual ValneVikExecuteResult UpdateExpectedData()
        {
            // Past forecasts cover the same half-year window up to today that ReceiveData pulls.
            var from = DateTime.Today.AddMonths(-Const.halfAyear);
            // All eight requests run before any of them is checked, so one failure is known only
            // after every call has been made.
            var menstruation = valneVikLogic.GetExpectedData<ValneVikReceiveExpectedMenstruation>();
            var ovulation = valneVikLogic.GetExpectedData<ValneVikReceiveExpectedOvulation>();
            var averageCycle = valneVikLogic.GetExpectedData<ValneVikReceiveAverageCycle>();
            // The current pregnancy-possibility forecast is requested for today.
            var pregnancyPossible = valneVikLogic.GetExpectedData<ValneVikReceivePregnancyPossible>(DateTime.Today);
            var pregnancyPossiblePeriod = valneVikLogic.GetPregnancyPossiblePeriod();
            var pastPregnancyPossible = valneVikLogic.GetPregnancyPossibleByDateRange(from, DateTime.Today);
            var pastOvulation = valneVikLogic.GetOvulationByDateRange(from, DateTime.Today);
            var periodStagePeriod = valneVikLogic.GetPeriodStagePeriod();

            // ToResult maps each reply, and a missing reply becomes UnknownError, which fails the
            // check below.
            var results = new BaseValneVikReceive[] { menstruation, ovulation, averageCycle, pregnancyPossible, pregnancyPossiblePeriod, pastPregnancyPossible, pastOvulation, periodStagePeriod }
                .Select(ToResult).ToList();
            try
            {
                // An expected error means the service has no forecast of that kind (too few records,
                // cycle out of range, period overdue): that kind is stored empty, the others as answered.
                if (!results.All(result => ValneVikResultHandler.IsSuccess(result) || ValneVikResultHandler.IsExpectedError(result)))
                {
                    return ValneVikExecuteResult.GetExpectedDataIsFailed;
                }

                // Only the five current-forecast replies feed the single expected row.
                var expected = ExpectedMasterDxo.Convert(menstruation, ovulation, averageCycle, pregnancyPossible, pregnancyPossiblePeriod);
                expectedMasterLogic.SaveOrEdit(expected.Menstruation, expected.Ovulation, expected.PregnanyPossible,
                    expected.HighPregnacyCapabilityPossibleStart, expected.HighPregnacyCapabilityPossibleEnd, expected.AveragePeriod);
                // Each past table is cleared before it is refilled, so days no longer forecast
                // disappear; a reply with an error code leaves that table empty.
                pastPregnancyPossibleMasterLogic.Delete();
                pastPregnancyPossibleMasterLogic.SaveOrEditAllData(pastPregnancyPossible.ErrorCode == null ? PastExpectedMasterDxo.ConvertPregnancyPossible(pastPregnancyPossible) : []);
                pastOvulationMasterLogic.Delete();
                pastOvulationMasterLogic.SaveOrEditAllData(pastOvulation.ErrorCode == null ? PastExpectedMasterDxo.ConvertOvulation(pastOvulation) : []);
                periodStagePeriodMasterLogic.Delete();
                // Unlike the two past lists, the stage reply is converted whatever its error code.
                periodStagePeriodMasterLogic.SaveOrEditAllData(PeriodStagePeriodMasterDxo.ConvertPeriodStagePeriod(periodStagePeriod));
            }
            catch (SQLiteException)
            {
                // Any SQLite failure during these writes is reported as DiskSpaceShortage; the
                // caller's transaction decides whether the earlier writes stay.
                return ValneVikExecuteResult.DiskSpaceShortage;
            }

            return ValneVikExecuteResult.Success;
        }

        /// <summary>
        /// Stores the service's last-modified time of one master type, so the next pull skips it
        /// until it changes again.
        /// </summary>
        public virtual ValneVikExecuteResult SaveLastModifiedDate(DateTime lastModifiedTime, Type masterType)
        {
            try
            {
                // Starts from a new LastModifiedMaster when no row has been stored yet.
                var lastModified = lastModifiedMasterLogic.Get() ?? new LastModifiedMaster();
                // Full precision without a zone mark, so DateTime.Parse gives back the same value.
                lastModified.SetDate(Activator.CreateInstance(masterType)!, lastModifiedTime.ToString("yyyy-MM-dd'T'HH:mm:ss.fffffff", CultureInfo.InvariantCulture));
                // All seven stored times are written back, so only the one SetDate changed differs
                // from before.
                lastModifiedMasterLogic.SaveOrEdit(lastModified.Menstruation, lastModified.Bbt, lastModified.DailyPlan, lastModified.DailyMemo,
                    lastModified.DailyHealth, lastModified.DailyEvent, lastModified.Expected);
            }
            catch (SQLiteException)
            {
                return ValneVikExecuteResult.DiskSpaceShortage;
            }

            return ValneVikExecuteResult.Success;
        }

        /// <summary>
        /// Forgets every stored last-modified time, so the next pull takes all categories.
        /// </summary>
        public virtual void ResetLastModifiedDate()
        {
            // Writes NullDate to every field, so ReceiveAllData treats any server time later than
            // NullDate as newer. There is no SQLite catch here, so a failure throws to the caller.
            var nullDate = DateUtils.NullDate;
            lastModifiedMasterLogic.SaveOrEdit(nullDate, nullDate, nullDate, nullDate, nullDate, nullDate, nullDate);
        }

        public virtual ValneVikExecuteResult SyncAndSaveProfileData(bool isValidNetwork, ProfileDto.HopeTypeCode selectedHopeType, Action<ProfileDto>? saveProfileAction)
        {
            if (!isValidNetwork)
            {
                return ValneVikExecuteResult.NetworkError;
            }

            // Reads the service profile first; a failure returns before anything is written.
            var receive = valneVikLogic.GetProfileData();
            var result = ToResult(receive);
            if (!ValneVikResultHandler.IsSuccess(result))
            {
                return result;
            }

            // profile is the converted copy, and the update is sent by converting it back.
            var profile = ProfileDxo.Convert(receive);
            // The hope type chosen in the app fills the service profile only where it is unset.
            if (profile.HopeType == ProfileDto.HopeTypeCode.Undefine && selectedHopeType != ProfileDto.HopeTypeCode.Undefine)
            {
                profile.HopeType = selectedHopeType;
                // The service is written only on this branch; otherwise result stays the Success
                // of the read.
                result = ToResult(valneVikLogic.UpdateProfileData(ProfileDxo.Convert(profile)));
                if (!ValneVikResultHandler.IsSuccess(result))
                {
                    return result;
                }
            }

            // The callback receives the profile with the filled hope type, and only after the
            // service has accepted the update.
            saveProfileAction?.Invoke(profile);
            return result;
        }

        #endregion

        #region data check

        public virtual bool AnyDataIsExistsInValneVik(bool isValidNetwork, out ValneVikExecuteResult result)
        {
            // Defaults to NetworkError so the out value is set on the offline path.
            result = ValneVikExecuteResult.NetworkError;
            if (!isValidNetwork)
            {
                return false;
            }

            var receive = valneVikLogic.GetDataExistsV3();
            result = ToResult(receive);
            // Returns false both on failure and on a successful reply without data; result tells
            // the two apart.
            return ValneVikResultHandler.IsSuccess(result) && receive.IsExistAnyData();
        }

        public virtual bool AnyDataIsExistsInLocal()
        {
            // Calls GetLocalDataBy for each enum value, loading whole tables, and stops at the
            // first type with records.
            return Enum.GetValues<ValneVikMergeDataType>().Any(dataType => GetLocalDataBy(dataType).Count > 0);
        }

        /// <summary>
        /// The newest change time over all categories on the service, in local time.
        /// </summary>
        public virtual DateTime GetLatestLastModifiedDateFromValneVik(bool isValidNetwork, out ValneVikExecuteResult result)
        {
            result = ValneVikExecuteResult.NetworkError;
            if (!isValidNetwork)
            {
                return DateUtils.NullDate;
            }

            // One request gives the four category times named in DataTypes.
            var receive = valneVikLogic.GetAllTypeLastModifiedDate(DataTypes);
            result = ToResult(receive);
            if (!ValneVikResultHandler.IsSuccess(result))
            {
                return DateUtils.NullDate;
            }

            // The DailyEvent time stands for plans and health together. ToLocalTime treats a value
            // of Unspecified kind as UTC.
            return new[] { receive.MenstruationLastModifiedTimeField, receive.BbtLastModifiedTimeField, receive.MemoLastModifiedTimeField, receive.DailyEventLastModifiedTimeField }
                .Max().ToLocalTime();
        }

        /// <summary>
        /// The newest change time of the app's records that a merge would send.
        /// </summary>
        public virtual DateTime GetLatestLastModifiedDateFromLocal()
        {
            // A condition row can appear under both Sex and Condition, which does not change the
            // maximum. DefaultIfEmpty gives NullDate when no type has records, instead of Max
            // throwing on an empty sequence.
            return Enum.GetValues<ValneVikMergeDataType>().SelectMany(GetLocalDataBy)
                .Select(entity => entity switch
                {
                    Temperature temperature => temperature.UpdatedAt,
                    Menstruation menstruation => menstruation.UpdatedAt,
                    Comment comment => comment.UpdatedAt,
                    Condition condition => condition.UpdatedAt,
                    _ => DateUtils.NullDate,
                })
                .DefaultIfEmpty(DateUtils.NullDate).Max();
        }

        /// <summary>
        /// The app's records of a merge data type, in the range the service accepts: the newest
        /// 12 periods, the other types from half a year back, newest first.
        /// </summary>
        public virtual List<LocalBase> GetLocalDataBy(ValneVikMergeDataType dataType)
        {
            switch (dataType)
            {
                case ValneVikMergeDataType.Menstruation:
                    // Periods use their own range rule in Specification rather than the date
                    // window used by the other types.
                    return Specification.GetLocalMensListInRange(menstruationLogic.Get().Cast<LocalBase>().ToList());
                case ValneVikMergeDataType.Bbt:
                    // NullDate..MaxValue asks for the whole table, and Specification applies the
                    // window. GetWithRange rounds to two decimals, so uploads send the rounded
                    // value.
                    return Specification.GetLocaInRange(temperatureLogic.GetWithRange(DateUtils.NullDate, DateTime.MaxValue).Cast<LocalBase>().ToList());
                case ValneVikMergeDataType.Sex:
                    // Sex and Condition both read Condition rows: Sex keeps the rows with SexFlag,
                    // so a single row can count under both types.
                    return Specification.GetLocaInRange(conditionLogic.Get().FindAll(condition => condition.SexFlag).Cast<LocalBase>().ToList());
                case ValneVikMergeDataType.Condition:
                    // A condition row counts as health data when its health part has any entry.
                    var healthOperator = operators[typeof(DailyHealthMaster)];
                    // Each row is converted to a master only to test it; the list returned still
                    // holds the Condition rows.
                    return Specification.GetLocaInRange(conditionLogic.Get().FindAll(condition => HasHealthData((DailyHealthMaster)healthOperator.ConvertToMasterFromLocal(condition))).Cast<LocalBase>().ToList());
                case ValneVikMergeDataType.Comment:
                    // Comments whose text is null or empty are left out, as if absent.
                    return Specification.GetLocaInRange(commentLogic.Get().FindAll(comment => !string.IsNullOrEmpty(comment.CommentRecord)).Cast<LocalBase>().ToList());
                default:
                    // Any other type gives an empty list, which AnyDataIsExistsInLocal counts as
                    // having no data.
                    return new List<LocalBase>();
            }
        }

        /// <summary>
        /// The service's records of a merge data type as last pulled into the master tables, in the
        /// same range as GetLocalDataBy.
        /// </summary>
        public virtual List<LocalMasterBase> GetLocalMasterDataBy(ValneVikMergeDataType dataType)
        {
            switch (dataType)
            {
                case ValneVikMergeDataType.Menstruation:
                    return Specification.GetMasterMensListInRange(menstruationMasterLogic.Get().Cast<LocalMasterBase>().ToList());
                case ValneVikMergeDataType.Bbt:
                    return Specification.GetLocalMasterInRange(bbtMasterLogic.Get().Cast<LocalMasterBase>().ToList());
                case ValneVikMergeDataType.Sex:
                    // Plans without Sex are skipped, matching the SexFlag filter on the app side.
                    return Specification.GetLocalMasterInRange(dailyPlanMasterLogic.Get().FindAll(plan => plan.Sex).Cast<LocalMasterBase>().ToList());
                case ValneVikMergeDataType.Condition:
                    // Uses the same HasHealthData test as the app side, so both columns of the
                    // merge screen count the same rows.
                    return Specification.GetLocalMasterInRange(dailyHealthMasterLogic.Get().FindAll(HasHealthData).Cast<LocalMasterBase>().ToList());
                case ValneVikMergeDataType.Comment:
                    // Empty memos are skipped, matching the comment filter on the app side.
                    return Specification.GetLocalMasterInRange(dailyMemoMasterLogic.Get().FindAll(memo => !string.IsNullOrEmpty(memo.Memo)).Cast<LocalMasterBase>().ToList());
                default:
                    return new List<LocalMasterBase>();
            }
        }

        /// <summary>
        /// The service's records with, when isLocal, the app's records laid over them day by day.
        /// </summary>
        public virtual List<LocalMasterBase> GetMergedData(ValneVikMergeDataType dataType, bool isLocal)
        {
            var masterList = GetLocalMasterDataBy(dataType);
            // Menstruation has no entry in dailyMergeMasterTypes, so it always comes back
            // unmerged, as does any call with isLocal false.
            if (!isLocal || !dailyMergeMasterTypes.TryGetValue(dataType, out var masterType))
            {
                return masterList;
            }

            // The operator of the type's master table finds and converts the rows, e.g. the
            // DailyPlanMaster operator for Sex.
            var domainOperator = operators[masterType];
            foreach (var localEntity in GetLocalDataBy(dataType))
            {
                // A negative index means the master list has no row matching this app record.
                var index = domainOperator.FindMasterBy(masterList, localEntity);
                var masterEntity = domainOperator.ConvertToMasterFromLocal(localEntity);
                if (index < 0)
                {
                    // Days that only the app has are appended at the end, so the result is not
                    // kept in the Specification order.
                    masterList.Add(masterEntity);
                }
                else
                {
                    // The app's record replaces the service's whole row for that day.
                    masterList[index] = masterEntity;
                }
            }

            return masterList;
        }

        public virtual List<ValneVikMergeMenstruationCellViewDto> GetMenstruationMergeDto()
        {
            // The service's periods go first and the app's periods second, each in its merge
            // range.
            return valneVikMergeLogic.GetMenstruationMergeDto(
                GetLocalMasterDataBy(ValneVikMergeDataType.Menstruation).Cast<MenstruationMaster>().ToList(),
                GetLocalDataBy(ValneVikMergeDataType.Menstruation).Cast<Menstruation>().ToList());
        }

        #endregion

        #region upload

        /// <summary>
        /// Uploads the app's records to a service that has none, then pulls everything back.
        /// </summary>
        public virtual ValneVikExecuteResult SaveAllLocalDataToValneVik(bool isValidNetwork, Action<ProfileDto>? saveProfileAction, Action<CustomProfileDto>? saveCustomProfileAction, Action<int>? progressAction)
        {
            if (!isValidNetwork)
            {
                return ValneVikExecuteResult.NetworkError;
            }

            // The app keeps only start days, so each period is sent with End set to NullDate.
            var menstruationList = GetLocalDataBy(ValneVikMergeDataType.Menstruation).Cast<Menstruation>().ToList()
                .ConvertAll(menstruation => new MenstruationMaster { Start = menstruation.StartDay, End = DateUtils.NullDate });
            // An empty delete list means nothing on the service is removed, and no repair record
            // is written on this path.
            var result = SendMenstruation(new List<MenstruationMaster>(), menstruationList);
            if (!ValneVikResultHandler.IsSuccess(result))
            {
                return result;
            }

            progressAction?.Invoke(20);
            // Every type is sent; no wizard selection is consulted.
            result = SendLocalData(dataType => true);
            if (!ValneVikResultHandler.IsSuccess(result))
            {
                return result;
            }

            // Clearing the stored times makes the following SyncData pull every category,
            // including what was just sent.
            ResetLastModifiedDate();
            // SyncData's progress values 10, 60 and 100 are mapped to 55, 80 and 100, so the bar
            // continues after the 20 reported for periods.
            return SyncData(true, saveProfileAction, saveCustomProfileAction, progressAction == null ? null : percent => progressAction(50 + percent / 2));
        }

        /// <summary>
        /// Applies the merge wizard's choices: the selected periods replace the service's, and the
        /// app's records of each type marked for sending are laid over the service's. Then the
        /// merged result is pulled into both databases.
        /// </summary>
        public virtual ValneVikExecuteResult MergeAllDataToValneVik(bool isValidNetwork, Action<int>? progressAction)
        {
            if (!isValidNetwork)
            {
                return ValneVikExecuteResult.NetworkError;
            }

            // This is the singleton filled by the wizard screens; it is not released here.
            var manager = MergeFlowDataManager.Instance;
            var selectedList = manager.GetSelectedMenstruationDataSorted();
            // Without a selection the service's periods stay as they are.
            var result = selectedList == null ? ValneVikExecuteResult.Success : MergeMenstruation(selectedList);
            if (!ValneVikResultHandler.IsSuccess(result))
            {
                return result;
            }

            progressAction?.Invoke(30);
            // manager.IsSendLocal decides per type: temperatures and comments are sent whole,
            // while sex and condition are sent per day.
            result = SendLocalData(manager.IsSendLocal);
            if (!ValneVikResultHandler.IsSuccess(result))
            {
                return result;
            }

            progressAction?.Invoke(60);
            using (var scope = new TransactionScope())
            using (var masterScope = new TransactionMasterScope())
            {
                // Every category is taken, also those the user kept, so the app's tables end up
                // equal to the service.
                result = ReceiveAllData(true, true);
                // Forecasts are refreshed only when the pull reports newer data, and result then
                // becomes the outcome of the refresh.
                if (ValneVikResultHandler.IsLocalDataNotLatest(result))
                {
                    result = UpdateExpectedData();
                }

                // Catches a failure from either the pull or the refresh; returning here skips both
                // commits.
                if (!ValneVikResultHandler.IsSuccess(result))
                {
                    return result;
                }

                scope.Commit();
                masterScope.Commit();
            }

            // Runs after every successful merge, whereas SyncData runs it only after a pull that
            // brought newer data.
            valneVikInfoLogic.ResetAppSettingByMenstruationUpdated();
            progressAction?.Invoke(100);
            // The value returned is whatever ReceiveAllData or UpdateExpectedData gave that passed
            // IsSuccess.
            return result;
        }

        /// <summary>
        /// The wire entities waiting for upload for a master type, or null when there are none.
        /// </summary>
        public virtual List<T>? GetSaveDataEntities<T>(Type masterType) where T : ValneVikTwoWayData
        {
            // An absent key and a key holding null both give null. Otherwise the result is a new
            // list cast to T, which throws InvalidCastException if the stored entities are not T.
            return saveDataEntities.TryGetValue(masterType, out var entities) ? entities?.Cast<T>().ToList() : null;
        }

        #endregion

        #region menstruation repair

        /// <summary>
        /// True while a period upload was cut off between deleting the service's periods and
        /// registering the new ones. Reads only the local repair table.
        /// </summary>
        public virtual bool IsNeedMenstruationDataRepair(out ValneVikExecuteResult result)
        {
            // result stays Success even when no row exists; only a SQLite failure changes it.
            result = ValneVikExecuteResult.Success;
            try
            {
                using (var db = BbtTempMasterDatabase.GetInstance())
                {
                    // Row 0 is the single row that SaveMenstruationRepairData writes.
                    var repair = db.Find<MenstruationDataRepair>(0);
                    return repair != null && repair.NeedRepair;
                }
            }
            catch (SQLiteException)
            {
                result = ValneVikExecuteResult.DiskSpaceShortage;
                return false;
            }
        }

        /// <summary>
        /// Finishes a cut-off period upload: the kept periods replace whatever the service holds.
        /// Success without any call when no repair is due.
        /// </summary>
        public virtual ValneVikExecuteResult ExecuteDataRepair(bool isValidNetwork)
        {
            // With no repair due, result is Success and is returned without a network check; a
            // DiskSpaceShortage from the check is returned the same way.
            if (!IsNeedMenstruationDataRepair(out var result))
            {
                return result;
            }

            if (!isValidNetwork)
            {
                return ValneVikExecuteResult.NetworkError;
            }

            List<MenstruationMaster> repairList;
            try
            {
                using (var db = BbtTempMasterDatabase.GetInstance())
                {
                    // The kept periods are read before any network call, so a read failure leaves
                    // the service untouched.
                    repairList = db.Table<MenstruationTempMaster>().ToList().ConvertAll(temp => temp.ToMensMaster());
                }
            }
            catch (SQLiteException)
            {
                return ValneVikExecuteResult.DiskSpaceShortage;
            }

            // Uses the same NullDate arguments that MergeMenstruation uses to read the service's
            // periods.
            var receive = valneVikLogic.GetData<MenstruationMaster>(DateUtils.NullDate, DateUtils.NullDate);
            result = ToResult(receive);
            if (!ValneVikResultHandler.IsSuccess(result))
            {
                return result;
            }

            // Whatever the service holds now is deleted, whether the earlier upload left it
            // partial or empty, and then the kept list is registered.
            result = SendMenstruation(MenstruationMasterDxo.Convert((ValneVikReceiveMenstruation)receive), repairList);
            // The flag is cleared only after the upload succeeds; a failure keeps it raised for
            // the next attempt.
            return ValneVikResultHandler.IsSuccess(result) ? SaveMenstruationRepairData(null) : result;
        }

        /// <summary>
        /// Leaving the link is refused while the ID provider does not answer for the token. A due
        /// period repair is not run: it goes with the link's temporary database.
        /// </summary>
        public virtual bool AuthorizationProviderIsNotProperWorking(bool isValidNetwork, out ValneVikExecuteResult result)
        {
            // When offline, NetworkError is set without calling the service.
            result = isValidNetwork ? ToResult(valneVikLogic.GetUidProviderType()) : ValneVikExecuteResult.NetworkError;
            return !ValneVikResultHandler.IsSuccess(result);
        }

        #endregion

        #region private

        private static ValneVikExecuteResult ToResult(BaseValneVikReceive? receive)
        {
            // No reply at all is what ValneVikLogic reports as code 99 for its typed replies.
            return receive == null ? ValneVikExecuteResult.UnknownError : ValneVikResultHandler.GetResult(receive.ErrorCode, receive.ErrorDescription);
        }

        private static bool HasHealthData(DailyHealthMaster health)
        {
            // Checks nine flags and three leukorrhea levels; any nonzero level counts, so a row
            // with only a colour counts as health data.
            return health.Drink || health.Medicine || health.StayingUp || health.TimeShifted || health.Ovulation || health.AbnormalBlood || health.AbdominalPain
                || health.MenstrualPain || health.OvulationPain || health.LeukorrheaColor != 0 || health.LeukorrheaQuantity != 0 || health.LeukorrheaViscosity != 0;
        }

        /// <summary>
        /// Pulls the categories newer on the service than stored (all when isForce) into the
        /// master tables, and into the app's tables with their times when isSaveLocal.
        /// </summary>
        private ValneVikExecuteResult ReceiveAllData(bool isSaveLocal, bool isForce)
        {
            // One request for the four category times; a failure returns before any table is
            // touched.
            var lastModified = valneVikLogic.GetAllTypeLastModifiedDate(DataTypes);
            var result = ToResult(lastModified);
            if (!ValneVikResultHandler.IsSuccess(result))
            {
                return result;
            }

            // With no stored row, every stored time is the default of a new LastModifiedMaster.
            var stored = lastModifiedMasterLogic.Get() ?? new LastModifiedMaster();
            // DailyEvent covers plans and health together; the stored Expected time is not
            // compared here.
            var categories = new (Type masterType, DateTime serverTime, DateTime storedTime)[]
            {
                (typeof(MenstruationMaster), lastModified.MenstruationLastModifiedTimeField, stored.Menstruation),
                (typeof(BbtMaster), lastModified.BbtLastModifiedTimeField, stored.Bbt),
                (typeof(DailyMemoMaster), lastModified.MemoLastModifiedTimeField, stored.DailyMemo),
                (typeof(DailyEventMaster), lastModified.DailyEventLastModifiedTimeField, stored.DailyEvent),
            };
            // Example: a server time whose seconds end in .1234567 has 4567 ticks cut off,
            // becoming .123, so an equal stored time of .123 skips the category instead of pulling
            // it on every run.
            foreach (var (masterType, serverTime, storedTime) in categories)
            {
                // The master database keeps the stored time to the millisecond only.
                if (!isForce && serverTime.AddTicks(-(serverTime.Ticks % TimeSpan.TicksPerMillisecond)) <= storedTime)
                {
                    continue;
                }

                // A failure ends the loop; categories already written remain in the caller's
                // transaction until it rolls back.
                var receiveResult = ReceiveData(masterType, isSaveLocal);
                if (isSaveLocal && ValneVikResultHandler.IsSuccess(receiveResult))
                {
                    // The time is stored only after that category's data was written, and only
                    // with isSaveLocal.
                    receiveResult = SaveLastModifiedDate(serverTime, masterType);
                }

                if (!ValneVikResultHandler.IsSuccess(receiveResult))
                {
                    return receiveResult;
                }

                // Menstruation is checked first, so once it has been pulled the result stays
                // UpdateMenstruationData whatever follows.
                if (result != ValneVikExecuteResult.UpdateMenstruationData)
                {
                    result = masterType == typeof(MenstruationMaster) ? ValneVikExecuteResult.UpdateMenstruationData : ValneVikExecuteResult.LocalDataIsNotLatest;
                }
            }

            // Returns the Success of the time request when every category was skipped.
            return result;
        }

        /// <summary>
        /// Replaces one category's master rows (and app rows when isSaveLocal) with the service's.
        /// </summary>
        private ValneVikExecuteResult ReceiveData(Type masterType, bool isSaveLocal)
        {
            // Every category is read for the half year up to today.
            var from = DateTime.Today.AddMonths(-Const.halfAyear);
            var to = DateTime.Today;
            // Any type other than Bbt, Menstruation or DailyMemo is read as DailyEventMaster.
            var receive = masterType == typeof(BbtMaster) ? valneVikLogic.GetData<BbtMaster>(from, to)
                : masterType == typeof(MenstruationMaster) ? valneVikLogic.GetData<MenstruationMaster>(from, to)
                : masterType == typeof(DailyMemoMaster) ? valneVikLogic.GetData<DailyMemoMaster>(from, to)
                : valneVikLogic.GetData<DailyEventMaster>(from, to);
            var result = ToResult(receive);
            if (!ValneVikResultHandler.IsSuccess(result))
            {
                return result;
            }

            try
            {
                // Dispatches on the reply's runtime type; a reply of any other type writes nothing
                // and returns Success.
                switch (receive)
                {
                    case ValneVikReceiveBbt receiveBbt:
                        var bbtMasters = BbtMasterDxo.Convert(receiveBbt);
                        // Each table is emptied before it is refilled, so rows outside the
                        // received window are removed as well.
                        bbtMasterLogic.DeleteAll();
                        if (bbtMasterLogic.InsertOrReplaceAll(bbtMasters) != BbtMasterLogic.Result.Success)
                        {
                            return ValneVikExecuteResult.DiskSpaceShortage;
                        }

                        if (isSaveLocal)
                        {
                            temperatureLogic.DeleteAll();
                            // TemperatureLogic.InsertOrReplaceAll turns a SQLiteException into
                            // SQLiteError, so the catch below never sees that failure and the
                            // result has to be checked here.
                            if (temperatureLogic.InsertOrReplaceAll(BbtMasterDxo.ConvertToTemperatureBy(bbtMasters)) != TemperatureLogic.Result.Success)
                            {
                                return ValneVikExecuteResult.DiskSpaceShortage;
                            }
                        }
                        break;
                    case ValneVikReceiveMenstruation receiveMenstruation:
                        var menstruationMasters = MenstruationMasterDxo.Convert(receiveMenstruation);
                        menstruationMasterLogic.DeleteAll();
                        menstruationMasterLogic.SaveOrEditAllData(menstruationMasters);
                        if (isSaveLocal)
                        {
                            menstruationLogic.DeleteAll();
                            // The app keeps only start days, so the end of each period is dropped.
                            menstruationLogic.SaveOrEdit(menstruationMasters.ConvertAll(master => master.Start));
                        }
                        break;
                    case ValneVikReceiveDailyMemo receiveDailyMemo:
                        var memoMasters = DailyMemoMasterDxo.Convert(receiveDailyMemo);
                        dailyMemoMasterLogic.DeleteAll();
                        dailyMemoMasterLogic.SaveOrEditAllData(memoMasters);
                        if (isSaveLocal)
                        {
                            commentLogic.DeleteAll();
                            // Comments are saved one at a time through SaveOrEdit.
                            DailyMemoMasterDxo.ConvertToCommentBy(memoMasters).ForEach(comment => commentLogic.SaveOrEdit(comment.Day, comment.CommentRecord));
                        }
                        break;
                    case ValneVikReceiveDailyEvent receiveDailyEvent:
                        // A single daily-event reply fills two master tables, plans and health.
                        var holder = DailyEventMasterDxo.ConvertToDailyEventListHolder(receiveDailyEvent);
                        dailyPlanMasterLogic.DeleteAll();
                        dailyPlanMasterLogic.SaveOrEditAllData(holder.DailyPlanList);
                        dailyHealthMasterLogic.DeleteAll();
                        dailyHealthMasterLogic.SaveOrEdit(holder.DailyHealthList);
                        if (isSaveLocal)
                        {
                            conditionLogic.DeleteAll();
                            // The converter takes matched plans out of the list it is given.
                            conditionLogic.SaveOrEditAll(DailyEventMasterDxo.ConvertToCoditionList(holder.DailyHealthList, new List<DailyPlanMaster>(holder.DailyPlanList)));
                        }
                        break;
                }
            }
            catch (SQLiteException)
            {
                return ValneVikExecuteResult.DiskSpaceShortage;
            }

            return ValneVikExecuteResult.Success;
        }

        private ValneVikExecuteResult ReceiveProfileData(Action<ProfileDto>? saveProfileAction, Action<CustomProfileDto>? saveCustomProfileAction)
        {
            // Each profile is fetched only when its callback is given, so with both callbacks null
            // no request is sent.
            if (saveProfileAction != null)
            {
                var receive = valneVikLogic.GetProfileData();
                var result = ToResult(receive);
                if (!ValneVikResultHandler.IsSuccess(result))
                {
                    return result;
                }

                saveProfileAction(ProfileDxo.Convert(receive));
            }

            if (saveCustomProfileAction != null)
            {
                var receive = valneVikLogic.GetCustomProfileData();
                var result = ToResult(receive);
                if (!ValneVikResultHandler.IsSuccess(result))
                {
                    return result;
                }

                saveCustomProfileAction(CustomProfileDxo.Convert(receive));
            }

            return ValneVikExecuteResult.Success;
        }

        /// <summary>
        /// Replaces the service's periods with the selection, if the service still holds the
        /// periods the user chose from; otherwise LocalDataIsNotLatest asks for a new choice.
        /// </summary>
        private ValneVikExecuteResult MergeMenstruation(List<MenstruationMaster> selectedList)
        {
            var receive = valneVikLogic.GetData<MenstruationMaster>(DateUtils.NullDate, DateUtils.NullDate);
            var result = ToResult(receive);
            if (!ValneVikResultHandler.IsSuccess(result))
            {
                return result;
            }

            // The cast holds because the request was for MenstruationMaster.
            var serverList = MenstruationMasterDxo.Convert((ValneVikReceiveMenstruation)receive);
            // shownList is the master table the merge screen showed for the user's selection.
            var shownList = menstruationMasterLogic.Get();
            // Example: if another device added a period since the last pull, the counts differ and
            // the merge stops before anything is deleted.
            if (serverList.Count != shownList.Count
                || !serverList.TrueForAll(server => shownList.Exists(shown => shown.Start == server.Start && shown.End == server.End)))
            {
                return ValneVikExecuteResult.LocalDataIsNotLatest;
            }

            // Kept until the new periods are registered, for ExecuteDataRepair.
            result = SaveMenstruationRepairData(selectedList);
            if (!ValneVikResultHandler.IsSuccess(result))
            {
                return result;
            }

            // Every period the service holds is deleted, then the selection is registered.
            result = SendMenstruation(serverList, selectedList);
            // The repair record is cleared only after both steps succeeded.
            return ValneVikResultHandler.IsSuccess(result) ? SaveMenstruationRepairData(null) : result;
        }

        /// <summary>
        /// Deletes deleteList's periods on the service, then registers saveList's.
        /// </summary>
        private ValneVikExecuteResult SendMenstruation(List<MenstruationMaster> deleteList, List<MenstruationMaster> saveList)
        {
            // An empty deleteList skips the delete call.
            if (deleteList.Count > 0)
            {
                var result = ToResult(valneVikLogic.DeleteData<MenstruationMaster>(MenstruationMasterDxo.ConvertToValneVikDeleteBy(deleteList)));
                if (!ValneVikResultHandler.IsSuccess(result))
                {
                    return result;
                }
            }

            // Clear drops any other pending types, so only the periods go out in this send.
            saveDataEntities.Clear();
            // A null MensDataList stores null, which GetSaveDataEntities passes on as null.
            saveDataEntities[typeof(MenstruationMaster)] = MenstruationMasterDxo.Convert(saveList).MensDataList?.ToList<ValneVikTwoWayData>();
            return SendSaveData(typeof(MenstruationMaster));
        }

        /// <summary>
        /// Uploads the app's temperatures, comments and conditions of the types isSendLocal picks.
        /// </summary>
        private ValneVikExecuteResult SendLocalData(Func<ValneVikMergeDataType, bool> isSendLocal)
        {
            // Types not chosen get no entry, so GetSaveDataEntities returns null for them.
            saveDataEntities.Clear();
            if (isSendLocal(ValneVikMergeDataType.Bbt))
            {
                var temperatures = GetLocalDataBy(ValneVikMergeDataType.Bbt).Cast<Temperature>().ToList();
                // The temperatures are converted twice, first to master rows and then to the
                // upload form.
                saveDataEntities[typeof(BbtMaster)] = BbtMasterDxo.Convert(BbtMasterDxo.Convert(temperatures)).BbtDataList?.ToList<ValneVikTwoWayData>();
            }

            if (isSendLocal(ValneVikMergeDataType.Comment))
            {
                var comments = GetLocalDataBy(ValneVikMergeDataType.Comment).Cast<Comment>().ToList();
                saveDataEntities[typeof(DailyMemoMaster)] = DailyMemoMasterDxo.Convert(DailyMemoMasterDxo.Convert(comments)).MemoDataList?.ToList<ValneVikTwoWayData>();
            }

            // Plan and health travel together in one daily event, so each day sent carries both
            // merged values and keeps the service's part the user did not replace.
            var sendLocalSex = isSendLocal(ValneVikMergeDataType.Sex);
            var sendLocalCondition = isSendLocal(ValneVikMergeDataType.Condition);
            // Days come from the chosen types' app records; e.g. with only Sex chosen, the days
            // are the dates of the SexFlag rows.
            var days = new[] { ValneVikMergeDataType.Sex, ValneVikMergeDataType.Condition }.Where(isSendLocal)
                .SelectMany(GetLocalDataBy).Select(entity => entity.GetDate()).ToList();
            if (days.Count > 0)
            {
                // For a chosen type the app's values override the service's per day; for the other
                // type isLocal is false, so the service's values stay.
                var plans = GetMergedData(ValneVikMergeDataType.Sex, sendLocalSex).Cast<DailyPlanMaster>().Where(plan => days.Contains(plan.RecordDate)).ToList();
                var healths = GetMergedData(ValneVikMergeDataType.Condition, sendLocalCondition).Cast<DailyHealthMaster>().Where(health => days.Contains(health.RecordDate)).ToList();
                // Only the collected days are sent, with that day's plan and health paired into
                // one event.
                saveDataEntities[typeof(DailyEventMaster)] = DailyEventMasterDxo.ConvertToValneVikSendDailyEvent(healths, plans).EventDataList.ToList<ValneVikTwoWayData>();
            }

            // Sent in this order; the first failure stops the rest and leaves the earlier types
            // already uploaded.
            foreach (var masterType in new[] { typeof(BbtMaster), typeof(DailyMemoMaster), typeof(DailyEventMaster) })
            {
                var result = SendSaveData(masterType);
                if (!ValneVikResultHandler.IsSuccess(result))
                {
                    return result;
                }
            }

            return ValneVikExecuteResult.Success;
        }

        private ValneVikExecuteResult SendSaveData(Type masterType)
        {
            var domainOperator = operators[masterType];
            // Every reply is checked as it comes back, and the first failure stops this type.
            foreach (var receive in domainOperator.SendEntities(domainOperator.GetSendEntities()))
            {
                var result = ToResult(receive);
                if (!ValneVikResultHandler.IsSuccess(result))
                {
                    return result;
                }
            }

            return ValneVikExecuteResult.Success;
        }

        /// <summary>
        /// Keeps the periods being uploaded and raises the repair flag; null clears both.
        /// </summary>
        private ValneVikExecuteResult SaveMenstruationRepairData(List<MenstruationMaster>? repairList)
        {
            try
            {
                using (var db = BbtTempMasterDatabase.GetInstance())
                {
                    // One transaction holds the period copy and the flag, so they change together.
                    db.RunInTransaction(() =>
                    {
                        // The old copy is removed first; with null, no rows are inserted.
                        db.DeleteAll<MenstruationTempMaster>();
                        db.InsertAll((repairList ?? new List<MenstruationMaster>()).ConvertAll(master => new MenstruationTempMaster
                        {
                            Start = master.Start,
                            End = master.End,
                            CreatedAt = DateTime.Now,
                            UpdatedAt = DateTime.Now,
                        }));
                        // Writes row 0, the row IsNeedMenstruationDataRepair reads; NeedRepair is
                        // true whenever a list is given, even an empty one.
                        db.InsertOrReplace(new MenstruationDataRepair
                        {
                            Id = 0,
                            NeedRepair = repairList != null,
                            CreatedAt = DateTime.Now,
                            UpdatedAt = DateTime.Now,
                        });
                    });
                }
            }
            catch (SQLiteException)
            {
                return ValneVikExecuteResult.DiskSpaceShortage;
            }

            return ValneVikExecuteResult.Success;
        }

        #endregion
    }
}
