/*
 * Supplies the home screen's prediction values: the latest recorded ovulation day, the next
 * expected menstruation and ovulation with the average cycle, a pregnancy-possibility level with
 * an alert type, and the current four-stage position. Each value comes from master records when
 * valneVikInfoLogic returns a client token and is otherwise calculated from the menstruation
 * history by the calculation and stage logic. The two GetPregnancyPossibleBy overloads turn either
 * source's answer, a stage type or a stored label, into one shared possibility scale.
 */
using static BBTCore.ValneVikInfoLogic;
using static BBTCore.StageLogic;
using static BBTCore.StageRangeDto;

namespace BBTCore
{
    public class HomeFacade
    {
        /// <summary>
        /// 生理予定日表示アラート
        /// </summary>
        public enum MenstruationExpectedAlertType
        {
            /// <summary>
            /// Only one alert is reported, and LoadExpectedData checks them in this declaration
            /// order, taking the first that applies.
            /// </summary>
            None,
            NumberOfMenstruationIsShort,
            InvalidAverageCycle1,
            InvalidAverageCycle2,
            NextMenstruationOverToday
        }

        public enum MenstruationPossibilityType
        {
            /// <summary>
            /// UnKnown covers both a missing source and a stage of none.
            /// </summary>
            UnKnown,
            Low,
            Middle,
            MiddleHigh,
            High
        }


        /// <summary>
        /// VALNEVIKログインロジック
        /// </summary>
        public ValneVikInfoLogic valneVikInfoLogic;

        /// <summary>
        /// 生理計算ロジック
        /// </summary>
        public MenstruationCalculationLogic calculationLogic = new MenstruationCalculationLogic();

        /// <summary>
        /// 生理ロジック
        /// </summary>
        public MenstruationLogic menstruationLogic = new MenstruationLogic();

        /// <summary>
        /// 生理再開ステージポジションロジック
        /// </summary>
        public StageLogic stageLogic = new StageLogic();

        /// <summary>
        /// 案内体温状態ロジック
        /// </summary>
        public ConditionLogic conditionLogic = new ConditionLogic();

        /// <summary>
        /// 生理予定マスタロジック
        /// </summary>
        public ExpectedMasterLogic expectedMasterLogic = new ExpectedMasterLogic();

        /// <summary>
        /// 法則性ステージポジションロジック
        /// </summary>
        public PeriodStagePeriodMasterLogic periodStagePeriodMasterLogic = new PeriodStagePeriodMasterLogic();

        /// <summary>
        /// Constructor
        /// </summary>
        public HomeFacade(IValneVikInfoDao valneVikInfoDao)
        {
            valneVikInfoLogic = new ValneVikInfoLogic(valneVikInfoDao);
        }

        /// <summary>
        /// 直近の排卵日を取得
        /// </summary>
        /// <returns>直近の排卵日日付</returns>
        public DateTime GetRecentOvulation()
        {
            // Returns the latest recorded ovulation only when it falls on or after the latest
            // menstruation start; e.g. a start on the 1st and an ovulation on the 14th give the
            // 14th, while an ovulation on the 28th of the previous month gives the null date.
            var conditionList = conditionLogic.Get();
            // 体温状態リスト降順で取得しているため先頭が最新データ
            var recentOvulation = DateUtils.NullDate;
            recentOvulation = conditionLogic.GetRecentOvulationDay(conditionList);

            var recentMenstruation = DateUtils.NullDate;
            var menstruationList = menstruationLogic.Get();
            // 生理データは前提昇順取得しているため末尾が最新データ
            recentMenstruation = menstruationLogic.GetRecentDate(menstruationList);

            if (DateTime.Compare(DateUtils.NullDate, recentOvulation) != 0 &&
                DateTime.Compare(recentMenstruation, recentOvulation) <= 0)
            {
                return recentOvulation;
            }

            return DateUtils.NullDate;
        }

        /// <summary>
        /// 前回の生理開始日と予想月経周期日を取得
        /// </summary>
        /// <param name="type">生理予定日表示アラート</param>
        /// <returns>ホーム画面Dto</returns>
        public HomeDto LoadExpectedData(out MenstruationExpectedAlertType type)
        {
            type = MenstruationExpectedAlertType.None;
            var menstruationList = new List<Menstruation>();
            // 生理データは前提昇順取得しているため末尾が最新データ
            var recentMenstruation = DateUtils.NullDate;
            var averageCycle = 0;
            var nextMenstruation = DateUtils.NullDate;
            var nextOvulation = DateUtils.NullDate;
            var pregnancyPossible = MenstruationPossibilityType.UnKnown;

            // Fetched on both paths, because the record count feeds the DTO and the first alert
            // check even for token users.
            menstruationList = menstruationLogic.Get();
            recentMenstruation = menstruationLogic.GetRecentDate(menstruationList);

            // ValneVik ユーザー情報の取り込み
            var isValneVik = valneVikInfoLogic.GetClientToken() != null;
            if (isValneVik)
            {
                var expectedMaster = expectedMasterLogic.Get();
                nextMenstruation = expectedMaster == null ? DateUtils.NullDate : expectedMaster.Menstruation;
                nextOvulation = expectedMaster == null ? DateUtils.NullDate : expectedMaster.Ovulation;
                // With a token but no master, the average cycle is 0 and the possibility is
                // UnKnown, and the alert checks below still run on these values.
                averageCycle = expectedMaster == null ? 0 : expectedMaster.AveragePeriod;
                pregnancyPossible = GetPregnancyPossibleBy(expectedMaster == null ? null : expectedMaster.PregnanyPossible);
            }
            else
            {
                averageCycle = calculationLogic.CalculateAverageCycle(menstruationList);
                nextMenstruation = calculationLogic.CalculateMenstruationPeriod(recentMenstruation, averageCycle);
                nextOvulation = calculationLogic.CalculateOvulationDay(recentMenstruation, nextMenstruation, averageCycle);
                // The stage logic's current stage for the latest start and average cycle decides
                // the possibility level.
                pregnancyPossible = GetPregnancyPossibleBy(stageLogic.GetCurrentMenstruationStage(recentMenstruation, averageCycle));
            }

            // The DTO is filled before the alert is chosen, so its values are returned whichever
            // alert applies.
            var homeDto = new HomeDto()
            {
                PregnancyPossible = pregnancyPossible,
                NextMenstruation = nextMenstruation,
                NextOvulation = nextOvulation,
                AverageCycle = averageCycle,
                MenstruationCount = menstruationList.Count,
            };

            // 予定日表示
            if (menstruationList.Count < Const.MenstruationMinListCount)
            {
                // Checks run top to bottom and the first match wins, so a short history hides any
                // cycle or date alert.
                type = MenstruationExpectedAlertType.NumberOfMenstruationIsShort;
            }
            else if (averageCycle < Const.MenstruationMinCycle ||
                     averageCycle > Const.MenstruationMaxCycle)
            {
                type = MenstruationExpectedAlertType.InvalidAverageCycle1;
            }
            else if (
                // Luna I に統合しカレンダー統合で常に42未満になるように設定したので、ここは不要判定かも知れない
                averageCycle < Const.LinkMenstruationStageMinCycleDay ||
                averageCycle > Const.MenstruationStageMaxCycleDay ||
                // ValneVik に関しては要件に制限はないので判定にかけてない
                !isValneVik &&
                (averageCycle < Const.MenstruationStageMinCycleDay ||
                 averageCycle > Const.MenstruationStageMaxCycleDay))
            {
                // && binds tighter than ||, so the Const.MenstruationStageMinCycleDay bounds apply
                // only without a token, while the link minimum and the shared maximum apply to
                // everyone.
                type = MenstruationExpectedAlertType.InvalidAverageCycle2;
            }
            else if (isValneVik && nextMenstruation <= DateTime.Today)
            {
                // Token users are alerted when the next date is on or before DateTime.Today; the
                // calculated path below alerts only when it is strictly before.
                type = MenstruationExpectedAlertType.NextMenstruationOverToday;
            }
            else if (nextMenstruation < DateTime.Today)
            {
                type = MenstruationExpectedAlertType.NextMenstruationOverToday;
            }

            return homeDto;
        }

        /// <summary>
        /// Maps each stage type to a possibility level; any value not listed throws.
        /// </summary>
        protected MenstruationPossibilityType GetPregnancyPossibleBy(StageType stageType)
        {
            switch (stageType)
            {
                case StageType.StageNone:
                    // ステージなしの場合は不明とする
                    return MenstruationPossibilityType.UnKnown;
                case StageType.StageBlueProphase:
                    return MenstruationPossibilityType.Low;
                case StageType.StageBlueAnaphase:
                case StageType.StageGreenProphase:
                case StageType.StageGreenAnaphase:
                    return MenstruationPossibilityType.Middle;
                case StageType.StageYellowAnaphase:
                    return MenstruationPossibilityType.MiddleHigh;
                case StageType.StagePinkProphase:
                case StageType.StagePinkAnaphase:
                case StageType.StageYellowProphase:
                    return MenstruationPossibilityType.High;
                default:
                    throw new Exception("予期しない型が渡されました");
            }
        }

        /// <summary>
        /// Matches the stored label exactly: null gives UnKnown, and any label other than the four
        /// listed throws instead of falling back.
        /// </summary>
        protected MenstruationPossibilityType GetPregnancyPossibleBy(string pregnancyPossibleStr)
        {
            if (pregnancyPossibleStr == null)
            {
                return MenstruationPossibilityType.UnKnown;
            }
            if (pregnancyPossibleStr == "低い")
            {
                return MenstruationPossibilityType.Low;
            }
            else if (pregnancyPossibleStr == "中")
            {
                return MenstruationPossibilityType.Middle;
            }
            else if (pregnancyPossibleStr == "やや高い")
            {
                return MenstruationPossibilityType.MiddleHigh;
            }
            else if (pregnancyPossibleStr == "高い")
            {
                return MenstruationPossibilityType.High;
            }
            else
            {
                throw new Exception("予期しない型が渡されました");
            }
        }

        /// <summary>
        /// ４ｽﾃｰｼﾞの取得
        /// </summary>
        /// <returns>４ｽﾃｰｼﾞのﾎﾟｼﾞｼｮﾝ</returns>
        public StageRangeDto.FourStageType getStage()
        {
            // With a token, today's stage is read from the period stage master; otherwise it is
            // derived from the latest start and the average cycle, so the history is fetched only
            // on that path.
            StageRangeDto.FourStageType stage = StageRangeDto.FourStageType.StageNone;
            var menstruationList = new List<Menstruation>();
            var recentMenstruation = DateUtils.NullDate;
            var averageCycle = 0;

            var isValneVik = valneVikInfoLogic.GetClientToken() != null;

            if (isValneVik)
            {
                stage = periodStagePeriodMasterLogic.GetCurrentFourStageFromLink(DateTime.Today);
            }
            else
            {
                menstruationList = menstruationLogic.Get();
                recentMenstruation = menstruationLogic.GetRecentDate(menstruationList);
                averageCycle = calculationLogic.CalculateAverageCycle(menstruationList);
                stage = stageLogic.GetCurrentFourStage(recentMenstruation, averageCycle);
            }

            return stage;
        }
    }
}
