/*
 * Assembles the data a basal body temperature graph screen shows: one day's status values, a
 * one-day delete across four record kinds, menstruation-related calendar icons, and memo, sex,
 * ovulation and condition icons for a date range. Each prediction helper first asks
 * valneVikInfoLogic for a client token. When one exists, predictions are read from stored master
 * records; otherwise they are computed from the menstruation history through the calculation and
 * stage logic. GetMestruationRelatedAreaData drives most of this, calling the helpers in turn and
 * merging their results into one flat icon list. All logic objects come from field initializers
 * except the token logic, which the constructor builds from the injected DAO.
 */
using System.Globalization;
using static BBTCore.ValneVikInfoLogic;
using static BBTCore.StageLogic;
using static BBTCore.StageRangeDto;

namespace BBTCore
{
    public class GraphFacade
    {
        /// <summary>
        /// VALNEVIKログインロジック
        /// </summary>
        public ValneVikInfoLogic valneVikInfoLogic;

        /// <summary>
        /// 体温ロジック
        /// </summary>
        public TemperatureLogic temperatureLogic = new TemperatureLogic();

        /// <summary>
        /// 体温状態ロジック
        /// </summary>
        public ConditionLogic conditionLogic = new ConditionLogic();

        /// <summary>
        /// 体温コメントロジック
        /// </summary>
        public CommentLogic commentLogic = new CommentLogic();

        /// <summary>
        /// 生理ロジック
        /// </summary>
        public MenstruationLogic menstruationLogic = new MenstruationLogic();

        /// <summary>
        /// 生理再開ステージポジションロジック
        /// </summary>
        public StageLogic stageLogic = new StageLogic();

        /// <summary>
        /// 生理計算ロジック
        /// </summary>
        public MenstruationCalculationLogic calculationLogic = new MenstruationCalculationLogic();

        /// <summary>
        /// 生理予定マスタロジック
        /// </summary>
        public ExpectedMasterLogic expectedMasterLogic = new ExpectedMasterLogic();

        /// <summary>
        /// 高い妊娠可能期間予測値取得ロジック
        /// </summary>
        public PastPregnancyPossibleMasterLogic pastPregnancyPossibleMasterLogic = new PastPregnancyPossibleMasterLogic();

        /// <summary>
        /// 排卵予測日ロジック
        /// </summary>
        public PastOvulationMasterLogic pastOvulationMasterLogic = new PastOvulationMasterLogic();

        /// <summary>
        /// 法則性ステージポジションロジック
        /// </summary>
        public PeriodStagePeriodMasterLogic periodStagePeriodMasterLogic = new PeriodStagePeriodMasterLogic();

        /// <summary>
        /// Constructor
        /// </summary>
        public GraphFacade(IValneVikInfoDao authorizationProviderDao)
        {
            // Only this field depends on the constructor argument, and every token check in the
            // helpers below goes through this one instance.
            valneVikInfoLogic = new ValneVikInfoLogic(authorizationProviderDao);
        }

        /// <summary>
        /// 体温、コメント、状態、生理フラグの取得
        /// </summary>
        public StatusDto LoadStatusData(DateTime targetDay)
        {
            //ステータス
            var statusDto = new StatusDto();

            //体温
            var temperature = temperatureLogic.Get(targetDay);
            // A missing record is replaced by a new Temperature so the check below always runs on
            // a non-null object.
            if(temperature == null)
            {
                temperature = new Temperature();
            }
            // A reading of 0 counts as no reading and shows the placeholder text.
            if(temperature.BasalBodyTemperature == 0)
            {
                statusDto.Temperature = "--.--";
            }
            else
            {
                // 体温は必ず小数点第二位までを表示する
                var culture = new CultureInfo("ja-JP");
                // The fixed "0.00" format always gives two decimals, e.g. 36.5 becomes "36.50";
                // the culture decides the decimal separator.
                statusDto.Temperature = temperature.BasalBodyTemperature.ToString("0.00", culture);
            }

            //状態リスト
            var condition = conditionLogic.Get(targetDay);
            // With no condition record for the day, every flag in the DTO is false.
            if (condition == null)
            {
                statusDto.Medicine = false;
                statusDto.Drink = false;
                statusDto.Time = false;
                statusDto.Late = false;
                statusDto.Sex = false;
                statusDto.Ovulation = false;
                statusDto.AbdominalPain = false;
                statusDto.AbnormalBlood = false;
                statusDto.MenstrualPain = false;
                statusDto.OvulationPain = false;
                statusDto.Leukorrhea = false; ;
            }
            else
            {
                // Otherwise each flag is copied as stored; Leukorrhea is the only derived one,
                // true when any of color, quantity or viscosity is nonzero, e.g. color 0, quantity
                // 2, viscosity 0 gives true.
                statusDto.Medicine = condition.MedicineFlag;
                statusDto.Drink = condition.DrinkFlag;
                statusDto.Time = condition.TimeFlag;
                statusDto.Late = condition.LateFlag;
                statusDto.Sex = condition.SexFlag;
                statusDto.Ovulation = condition.OvulationFlg;
                statusDto.AbdominalPain = condition.AbdominalPainFlag;
                statusDto.AbnormalBlood = condition.AbnormalBloodFlag;
                statusDto.MenstrualPain = condition.MenstrualPainFlag;
                statusDto.OvulationPain = condition.OvulationPainFlag;
                // 白帯３情報のどれか１つでも登録しているかどうか
                statusDto.Leukorrhea = !(condition.LeukorrheaColor == 0
                    && condition.LeukorrheaQuantity == 0
                    && condition.LeukorrheaViscosity == 0);
            }

            //コメント
            var comment = commentLogic.Get(targetDay);
            // A missing record becomes a new Comment, and a null text is returned as an empty
            // string, so the DTO's Comment is never null.
            if (comment == null)
            {
                comment = new Comment();
            }

            if (comment.CommentRecord == null)
            {
                statusDto.Comment = "";
            }
            else
            {
                statusDto.Comment = comment.CommentRecord;
            }

            //生理日
            var menstruation = menstruationLogic.Exists(targetDay);
            if (menstruation == false)
            {
                statusDto.MenstruationStartDay = false;
            }
            else
            {
                statusDto.MenstruationStartDay = true;
            }

            return statusDto;
        }

        /// <summary>
        /// 消去
        /// </summary>
        public void DeleteAllData(DateTime targetDay)
        {
            // The four deletes share one scope, and Commit is reached only if all of them return
            // without throwing; the using block disposes the scope either way.
            using (var scope = new TransactionScope())
            {
                //体温
                temperatureLogic.Delete(targetDay);

                //体温状態
                conditionLogic.Delete(targetDay);

                //体温コメント
                commentLogic.Delete(targetDay);

                //生理
                menstruationLogic.Delete(targetDay);

                scope.Commit();
            }
        }

        /// <summary>
        /// 生理日関連区画取得
        /// </summary>
        public List<MenstruationIconDto> GetMestruationRelatedAreaData()
        {
            // Builds one flat list of calendar icons, each carrying a day and one kind of flag:
            // the next expected menstruation, predicted stage ranges, the next and past
            // high-fertility periods, recorded start days from the last Const.halfAyear months,
            // and every day of menstruation master periods in that window. Entries are not
            // deduplicated, so one day can carry several icons.
            var resultIconList = new List<MenstruationIconDto>();
            // This first instance is added only when a next expected date exists; every later icon
            // gets its own new object.
            var icon = new MenstruationIconDto();
            // The list stays in fetched order while the prediction helpers use it and is re-sorted
            // newest first further down.
            var menstruationList = menstruationLogic.Get();
            // 生理データは前提昇順取得しているため末尾が最新データ
            var recentMenstruation = menstruationLogic.GetRecentDate(menstruationList);

            // 次回月経予定日
            GetExpectedData(menstruationList, recentMenstruation, out var nextMenstruation, out var nextOvulation);
            // The icon is skipped when the predicted date equals the DateTime built from
            // Const.DateNull as ticks.
            if (DateTime.Compare(new DateTime(Const.DateNull), nextMenstruation) != 0)
            {
                icon.Day = nextMenstruation;
                icon.IsExpectationMenstruationPeriod = true;
                resultIconList.Add(icon);
            }

            // 次回高妊娠期間開始、終了日
            var getDataList = GetAllStagePeriod(menstruationList, recentMenstruation);
            // A null result adds nothing; each stage range becomes one icon on its start day.
            if (getDataList != null)
            {
                foreach (var stage in getDataList)
                {
                    var start = stage.start;
                    var end = stage.end;

                    icon = new MenstruationIconDto();
                    icon.Day = start;
                    icon.IsStartAllMenstruationPeriod = true;
                    // Length is whole days from start to end, e.g. a range from the 3rd to the
                    // 10th gives 7.
                    icon.AllMenstruationPeriod = (end - start).Days;
                    icon.MenstruationCategory = stage.stageNo;
                    resultIconList.Add(icon);
                }
            }

            // 次回高妊娠期間と排卵日同期間
            var highPregnantCapabilityPeriods = GetHighPregnantCapabilityPeriod(menstruationList, recentMenstruation);
            // Fetched here but used only inside the null check below; this helper makes its own
            // menstruation fetch instead of taking the list above.
            var preHighPregnantCapabilityPeriods = GetPreHighPregnantCapabilityPeriod();

            // Only the first row of the current high-fertility result is drawn, even if more rows
            // come back.
            if (highPregnantCapabilityPeriods != null && highPregnantCapabilityPeriods.Count > 0)
            {
                var rowHighPeriod = highPregnantCapabilityPeriods[0];
                var highPregnantCapabilityPeriodStart = rowHighPeriod[StageLogic.ExpectationMenstruationStartDayIndex];
                var highPregnantCapabilityPeriodEnd = rowHighPeriod[StageLogic.ExpectationMenstruationEndDayIndex];

                icon = new MenstruationIconDto();
                icon.Day = highPregnantCapabilityPeriodStart;
                // Days from period start to the next predicted ovulation, e.g. a start on the 10th
                // and an ovulation on the 13th give 3; the value is negative if the ovulation
                // falls before the start.
                icon.PeriodOvulationDayAndStartHighPregnantCapabilityPeriod =
                    (nextOvulation - highPregnantCapabilityPeriodStart).Days;
                icon.StartHighPregnantCapabilityPeriod = true;
                // With a token the stored end was moved one day later, so this count includes the
                // original end day: the 10th to the 15th is stored as the 16th and gives 6.
                icon.HighPregnantCapabilityPeriod = (highPregnantCapabilityPeriodEnd - highPregnantCapabilityPeriodStart).Days;
                resultIconList.Add(icon);
            }

            // A past period is drawn only when a predicted ovulation from GetPreExpectedData falls
            // inside it.
            if (preHighPregnantCapabilityPeriods != null)
            {
                // In the calculated path these dates are sorted ascending; with a token they keep
                // the master order.
                GetPreExpectedData(out List<DateTime> preNextOvulationList);

                foreach (var row in preHighPregnantCapabilityPeriods)
                {
                    var preHighPregnantCapabilityPeriodStart = row[StageLogic.ExpectationMenstruationStartDayIndex];
                    var preHighPregnantCapabilityPeriodEnd = row[StageLogic.ExpectationMenstruationEndDayIndex];
                    var isMatched = false;
                    var targetDate = new DateTime();
                    //判定条件を満たしていれば、判定条件を制約に高妊娠期間を追加する
                    foreach (var preNextOvulation in preNextOvulationList)
                    {
                        // Both bounds are inclusive, and the first matching date in list order is
                        // used, e.g. a period from the 5th to the 11th with ovulations on the 2nd
                        // and 9th matches the 9th.
                        if (DateTime.Compare(preHighPregnantCapabilityPeriodStart, preNextOvulation) <= 0 &&
                            DateTime.Compare(preHighPregnantCapabilityPeriodEnd, preNextOvulation) >= 0)
                        {
                            isMatched = true;
                            targetDate = preNextOvulation;
                            break;
                        }
                    }
                    // A period with no ovulation inside is dropped entirely.
                    if (isMatched)
                    {
                        icon = new MenstruationIconDto();
                        icon.Day = preHighPregnantCapabilityPeriodStart;
                        icon.PeriodOvulationDayAndStartHighPregnantCapabilityPeriod =
                            (targetDate - preHighPregnantCapabilityPeriodStart).Days;
                        icon.StartHighPregnantCapabilityPeriod = true;
                        icon.HighPregnantCapabilityPeriod =
                            (preHighPregnantCapabilityPeriodEnd - preHighPregnantCapabilityPeriodStart).Days;
                        resultIconList.Add(icon);
                    }
                }
            }

            // テーブルを一旦、降順にする
            menstruationList.Sort((me1, me2) => DateTime.Compare(me2.StartDay, me1.StartDay));

            // 生理開始日「生理中の全て半円表示」
            foreach (var menstruation in menstruationList)
            {
                // 指定表示範囲より前の日付は対象としない
                if (DateTime.Compare(menstruation.StartDay, DateTime.Today.AddMonths(-Const.halfAyear)) < 0)
                {
                    // The list was just sorted newest first, in place, after every helper above
                    // that took it had already run. So the first start older than Const.halfAyear
                    // months before today ends the loop, because all later entries are older
                    // still.
                    break;
                }

                // Only start days are marked from this source, not the days that follow them.
                resultIconList.Add(new MenstruationIconDto()
                {
                    Day = menstruation.StartDay,
                    IsMenstruationPeriod = true
                });
            }

            // Menstruation master periods are a separate source with explicit start and end dates;
            // the logic is created here rather than held in a field.
            var logic = new MenstruationMasterLogic();
            var mms = logic.Get();
            // Sorted newest first so the same early break as above applies to period starts.
            mms.Sort((mm1, mm2) => DateTime.Compare(mm2.Start, mm1.Start));

            // 生理開始日「生理中の全て半円表示」
            foreach (var mm in mms)
            {
                // 指定表示範囲より前の日付は対象としない
                if (DateTime.Compare(mm.Start, DateTime.Today.AddMonths(-Const.halfAyear)) < 0)
                {
                    break;
                }

                // 開始日
                resultIconList.Add(new MenstruationIconDto()
                {
                    Day = mm.Start,
                    IsInMenstruationPeriod = true
                });
                // 終了日から開始日のひとつ前まで
                for (var pointDay = mm.End; pointDay != DateUtils.NullDate && pointDay > mm.Start; pointDay = pointDay.AddDays(-1))
                {
                    // The loop walks back from End and stops after Start plus one day. With Start
                    // on the 1st and End on the 5th it adds the 5th, 4th, 3rd and 2nd, and
                    // together with the start icon above all five days are covered. An End equal
                    // to DateUtils.NullDate, or not after Start, adds nothing.
                    resultIconList.Add(new MenstruationIconDto()
                    {
                        Day = pointDay,
                        IsInMenstruationPeriod = true
                    });
                }
                
            }

            return resultIconList;
        }

        /// <summary>
        /// アイコンプロット
        /// </summary>
        public List<IconPlotDto> GetIconPlotData(DateTime from, DateTime to)
        {
            // Each category adds its own icon, so one day can hold several, including two memo
            // icons when a comment and a medicine, drink, late or time flag fall on the same day.
            var resultIconList = new List<IconPlotDto>();

            var commentList = commentLogic.GetWithRange(from, to);
            foreach (var comment in commentList)
            {
                var icon = new IconPlotDto();
                icon.Day = comment.Day;
                icon.IsMemo = true;
                resultIconList.Add(icon);
            }

            var conditionList = conditionLogic.GetWithRange(from, to);
            // Each condition record is tested against four independent groups; matching several
            // groups adds several icons.
            foreach (var condition in conditionList)
            {
                //メモ
                if (condition.SexFlag)
                {
                    var icon = new IconPlotDto();
                    icon.Day = condition.Day;
                    icon.IsSex = true;
                    resultIconList.Add(icon);
                }

                //薬
                if (condition.MedicineFlag
                    || condition.DrinkFlag
                    || condition.LateFlag
                    || condition.TimeFlag)
                {
                    // Medicine, drink, late and time flags plot as a memo icon, the same kind that
                    // comments produce.
                    var icon = new IconPlotDto();
                    icon.Day = condition.Day;
                    icon.IsMemo = true;
                    resultIconList.Add(icon);
                }

                //排卵
                if (condition.OvulationFlg)
                {
                    var icon = new IconPlotDto();
                    icon.Day = condition.Day;
                    icon.IsOvulation = true;
                    resultIconList.Add(icon);
                }

                //状態 白帯３情報のどれか１つでも登録されていたら
                if (condition.MenstrualPainFlag
                    || condition.OvulationPainFlag
                    || condition.AbdominalPainFlag
                    || condition.AbnormalBloodFlag
                    || condition.LeukorrheaColor != 0
                    || condition.LeukorrheaQuantity != 0
                    || condition.LeukorrheaViscosity != 0)
                {
                    // Pain, abnormal blood or any nonzero leukorrhea value gives one condition
                    // icon, however many of them are set.
                    var icon = new IconPlotDto();
                    icon.Day = condition.Day;
                    icon.IsCondition = true;
                    resultIconList.Add(icon);
                }
            }

            return resultIconList;
        }

        /// <summary>
        /// 生理日再開日と予想月経行きロジション日の取得
        /// </summary>
        public PeriodDto GetPeriod()
        {
            // 生理日情報を全て取得
            var menstruationList = menstruationLogic.Get();

            // 最新の生理情報を取得
            var recentMenstruation = menstruationLogic.GetRecentDate(menstruationList);

            // Only the next menstruation date is needed here, so the ovulation output is
            // discarded.
            GetExpectedData(menstruationList, recentMenstruation, out var nextMenstruation, out _);
            return new PeriodDto()
            {
                RecentMenstruationDate = recentMenstruation,
                NextMenstruationPeriod = nextMenstruation,
            };
        }

        /// <summary>
        /// 予測月経を出すロジック群<br/>
        /// VALNEVIK情報がある場合はどこかから取得、<br/>
        /// VALNEVIK情報がない場合は計算方式のため基礎体温情報を元に計算を行います
        /// </summary>
        /// <param name="menstruationList">生理情報リスト</param>
        /// <param name="recentMenstruation">最近の生理開始日</param>
        /// <param name="nextMenstruation">次の生理開始予定日</param>
        /// <param name="nextOvulation">次の排卵予定日</param>
        protected virtual void GetExpectedData(
            List<Menstruation> menstruationList,
            DateTime recentMenstruation,
            out DateTime nextMenstruation,
            out DateTime nextOvulation)
        {
            // Both outputs start as the null date so every return path leaves them assigned. With
            // a token, the dates come from the expected master and stay null when no master
            // exists. Without one, the average cycle from the full history feeds the next
            // menstruation date, and both of them feed the ovulation date, so the two calculations
            // must run in this order.
            nextMenstruation = DateUtils.NullDate;
            nextOvulation = DateUtils.NullDate;
            var isValneVik = valneVikInfoLogic.GetClientToken() != null;

            // ValneVik ユーザー情報の取り込み
            if (isValneVik)
            {
                var expectedMaster = expectedMasterLogic.Get();
                nextMenstruation = expectedMaster == null ? DateUtils.NullDate : expectedMaster.Menstruation;
                nextOvulation = expectedMaster == null ? DateUtils.NullDate : expectedMaster.Ovulation;
                return;
            }

            // 次回月経予定日、排卵日の取得
            var averageCycle = calculationLogic.CalculateAverageCycle(menstruationList);
            nextMenstruation = calculationLogic.CalculateMenstruationPeriod(recentMenstruation, averageCycle);
            nextOvulation = calculationLogic.CalculateOvulationDay(recentMenstruation, nextMenstruation, averageCycle);
        }

        /// <summary>
        /// 過去の予測排卵日を出すロジック群<br/>
        /// VALNEVIK情報がある場合はどこかから取得、<br/>
        /// VALNEVIK情報がない場合は計算方式のため基礎体温情報を元に計算を行います
        /// </summary>
        /// <param name="nextOvulationList">次の生理開始予定日</param>
        protected virtual void GetPreExpectedData(out List<DateTime> nextOvulationList)
        {
            // With a token, past ovulation dates come straight from the past ovulation master.
            // Without one, the method recreates what would have been predicted at each earlier
            // point in the history by dropping the newest record one at a time.
            nextOvulationList = new List<DateTime>();
            var nextMenstruation = DateUtils.NullDate;
            var nextOvulation = DateUtils.NullDate;
            var isValneVik = valneVikInfoLogic.GetClientToken() != null;
            // The loop below removes entries from this list as it walks back.
            var menstruationList = menstruationLogic.Get();

            // ValneVik ユーザー情報の取り込み
            if (isValneVik)
            {
                var pastOvulationMasters = pastOvulationMasterLogic.Get();
                foreach (var pastOvulation in pastOvulationMasters)
                {
                    nextOvulationList.Add(pastOvulation.OvulationDate);
                }
                return;
            }

            // Trace for starts A, B, C, D in ascending order: the first pass removes D and
            // predicts from C using the average cycle of A, B and C; the second removes C and
            // predicts from B; the third removes B and predicts from A alone. The loop ends with
            // one record left, so a history of one or zero records yields an empty list.
            while (menstruationList.Count > 1)
            {
                menstruationList.RemoveAt(menstruationList.Count - 1);
                // The average is recomputed from what remains, so each step sees only the history
                // before the removed record.
                var averageCycle = calculationLogic.CalculateAverageCycle(menstruationList);
                // 予測排卵日が7ヶ月以上過去であれば表示しない
                if (stageLogic.IsValidCycle(averageCycle))
                {
                    // A cycle rejected by IsValidCycle skips this prediction without stopping the
                    // loop, so older points are still tried.
                    nextMenstruation = calculationLogic.CalculateMenstruationPeriod(menstruationList[^1].StartDay, averageCycle);
                    nextOvulation = calculationLogic.CalculateOvulationDay(menstruationList[^1].StartDay, nextMenstruation,
                        averageCycle);
                    // A result not later than DateTime.MinValue is skipped without stopping the
                    // loop.
                    if (DateTime.Compare(nextOvulation, DateTime.MinValue) > 0)
                    {
                        if (DateTime.Compare(nextOvulation, DateTime.Today.AddMonths(-7)) < 0)
                        {
                            // Each pass moves further back in time, so the first prediction more
                            // than seven months before today ends the search.
                            break;
                        }

                        // Dates are collected newest first and sorted ascending after the loop;
                        // the token path returns before that sort.
                        nextOvulationList.Add(nextOvulation);
                    }
                }
            }

            //OrderByだと要素数０で対応が面倒なのでこちらに修正
            nextOvulationList.Sort();
        }


        /// <summary>
        /// 高妊娠可能期間を出すロジック群<br/>
        /// 生理予定日を出力していて、且つ高妊娠可能期間も出しているわけだから<br/>
        /// 予定生理ロジックに被せて良い気がするが、元々の実装がそうなってる部分もあるため最小で行く為そのままにしています
        /// </summary>
        /// <param name="menstruationList">生理情報リスト</param>
        /// <param name="recentMenstruation">最近の生理開始日</param>
        protected virtual List<List<DateTime>>? GetHighPregnantCapabilityPeriod(List<Menstruation> menstruationList, DateTime recentMenstruation)
        {
            // With a token, the method returns a single [start, end + 1] pair when the expected
            // master has both dates set, and null otherwise. Without one, the stage logic computes
            // the current rows from the latest start and the average cycle, passing false where
            // the past-period helper passes true.
            List<List<DateTime>>? periodStageTypeList = null;
            bool isValneVik = valneVikInfoLogic.GetClientToken() != null;

            // ValneVik ユーザー情報の取り込み
            if (isValneVik)
            {
                var expectedMaster = expectedMasterLogic.Get();
                if (expectedMaster != null
                    && expectedMaster.HighPregnacyCapabilityPossibleStart != DateUtils.NullDate
                    && expectedMaster.HighPregnacyCapabilityPossibleEnd != DateUtils.NullDate)
                {
                    periodStageTypeList = new List<List<DateTime>>();
                    periodStageTypeList.Add(new List<DateTime>()
                    {
                        expectedMaster.HighPregnacyCapabilityPossibleStart,
                        // 開始日終了日が重なるのを防ぐため
                        expectedMaster.HighPregnacyCapabilityPossibleEnd.AddDays(1)
                    });
                }
                // Token users always return here, so the calculated path never runs for them, even
                // when the master is missing.
                return periodStageTypeList;
            }

            var averageCycle = calculationLogic.CalculateAverageCycle(menstruationList);
            // 排卵日を算出
            periodStageTypeList = stageLogic.GetHighStageTypePeriod(recentMenstruation, averageCycle, false);

            return periodStageTypeList;
        }

        /// <summary>
        /// 過去の高期間(12周期)のリストを取得する<br/>
        /// Luna I統合されたから12周期か不明
        /// </summary>
        /// <returns></returns>
        protected virtual List<List<DateTime>>? GetPreHighPregnantCapabilityPeriod()
        {
            // Builds past high-fertility periods as [start, end] pairs; both paths return a list,
            // possibly empty, never null.
            List<List<DateTime>> periodStageTypeListAll = new List<List<DateTime>>();
            List<List<DateTime>>? periodStageTypeList = null;
            bool isValneVik = valneVikInfoLogic.GetClientToken() != null;
            var menstruationList = menstruationLogic.Get();

            if (isValneVik)
            {
                var pastPregnancyPossibleMasters = pastPregnancyPossibleMasterLogic.Get();
                bool isMatched = false;
                DateTime start = new DateTime();
                DateTime end = new DateTime();
                // Rows are read in stored order. A run opens at the first row whose value is "高い"
                // and closes at the next row that is not, and that row's date becomes the end, so
                // the end is the first day after the run. With rows for the 1st to the 5th valued
                // low, high, high, middle, high, one pair from the 2nd to the 4th is added; the
                // run opened on the 5th never closes and is dropped.
                foreach (var pastPregnancyPossibleMaster in pastPregnancyPossibleMasters)
                {
                    if (pastPregnancyPossibleMaster.PregnancyPossible.Equals("高い") && !isMatched)
                    {
                        start = pastPregnancyPossibleMaster.Date;
                        isMatched = true;
                    }

                    if (isMatched && !pastPregnancyPossibleMaster.PregnancyPossible.Equals("高い"))
                    {
                        end = pastPregnancyPossibleMaster.Date;
                        var list = new List<DateTime>();
                        list.Add(start);
                        list.Add(end);
                        periodStageTypeListAll.Add(list);
                        isMatched = false;
                    }
                }

                return periodStageTypeListAll;
            }

            // Same walk-back as GetPreExpectedData: each pass drops the newest record and predicts
            // from the new last start, using the average of what remains.
            while (menstruationList.Count > 1)
            {
                menstruationList.RemoveAt(menstruationList.Count - 1);
                var averageCycle = calculationLogic.CalculateAverageCycle(menstruationList);
                // 排卵日を算出
                periodStageTypeList = stageLogic.GetHighStageTypePeriod(menstruationList[^1].StartDay, averageCycle, true);
                if (periodStageTypeList != null)
                {
                    // Only the first row of each result is kept.
                    var periodStageTyleRow = periodStageTypeList[0];

                    // Element 0 is taken as the period start; the first period starting more than
                    // seven months before today ends the loop.
                    if (DateTime.Compare(periodStageTyleRow[0], DateTime.Today.AddMonths(-7)) < 0)
                    {
                        break;
                    }

                    // Each pass is older than the one before, so inserting at the front keeps the
                    // result oldest first.
                    periodStageTypeListAll.Insert(0, periodStageTyleRow);
                }
            }

            return periodStageTypeListAll;
        }

        /// <summary>
        /// 法則性ステージポジションを取りに行くロジック群<br/>
        /// 次回ステージ周期は年単位の取得となるため予測日表示の12周期とは別取得です
        /// </summary>
        /// <param name="menstruationList">生理情報リスト</param>
        /// <param name="recentMenstruation">最近の生理開始日</param>
        protected virtual List<StageRangeDto>? GetAllStagePeriod(List<Menstruation> menstruationList, DateTime recentMenstruation)
        {
            // With a token, stage ranges are rebuilt from period stage master rows; otherwise the
            // stage logic derives them from the latest start and the average cycle.
            List<StageRangeDto>? getDataList = null;
            bool isValneVik = valneVikInfoLogic.GetClientToken() != null;

            // ValneVik ユーザー情報の取り込み
            if (isValneVik)
            {
                var periodStagePeriodMasters = periodStagePeriodMasterLogic.Get();
                //ステージ情報
                DateTime periodStageStartDate = new DateTime();
                StageRangeDto.FourStageType stageType = StageRangeDto.FourStageType.StageBlue;

                getDataList = new List<StageRangeDto>();
                // Rows are read in stored order. Odd stages 1, 3 and 5 only remember a start date
                // and a color (blue, pink, yellow), and the next even stage 2, 4 or 6 closes that
                // range with its own end date. Stage 7 is a complete green range on its own, and
                // any other number is ignored. E.g. stage 1 starting on the 1st, followed by stage
                // 2 ending on the 8th, gives one blue range from the 1st to the 8th.
                foreach (var periodStagePeriodMaster in periodStagePeriodMasters)
                {
                    var stage1dData = new StageRangeDto();
                    switch (periodStagePeriodMaster.PeriodStageNo)
                    {
                        case 1:
                            stageType = StageRangeDto.FourStageType.StageBlue;
                            periodStageStartDate = periodStagePeriodMaster.Start;
                            break;
                        case 3:
                            stageType = StageRangeDto.FourStageType.StagePink;
                            periodStageStartDate = periodStagePeriodMaster.Start;
                            break;
                        case 5:
                            stageType = StageRangeDto.FourStageType.StageYellow;
                            periodStageStartDate = periodStagePeriodMaster.Start;
                            break;
                        case 2:
                        case 4:
                        // An even stage with no odd stage before it uses the default DateTime
                        // start and the blue color set above the loop.
                        case 6:
                            // 高妊娠期間前後
                            stage1dData = new StageRangeDto();
                            stage1dData.start = periodStageStartDate;
                            stage1dData.end = periodStagePeriodMaster.End;
                            stage1dData.stageNo = stageType;
                            getDataList.Add(stage1dData);
                            break;
                        case 7:
                            stage1dData = new StageRangeDto();
                            stage1dData.start = periodStagePeriodMaster.Start;
                            stage1dData.end = periodStagePeriodMaster.End;
                            stage1dData.stageNo = StageRangeDto.FourStageType.StageGreen;
                            getDataList.Add(stage1dData);
                            break;
                    }
                }
            }
            else
            {
                var averageCycle = calculationLogic.CalculateAverageCycle(menstruationList);
                // 排卵日を算出
                getDataList = stageLogic.GetPeriodStage(recentMenstruation, averageCycle);
            }

            return getDataList;
        }
    }
}
