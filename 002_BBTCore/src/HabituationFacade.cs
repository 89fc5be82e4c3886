/*
 * Decides which near-term reminder about an expected menstruation or ovulation applies today and
 * keeps the stored reminder state in step. Expected dates come from the expected master when
 * valneVikInfoLogic returns a client token; otherwise they are calculated from the menstruation
 * history. CheerHabituationDetailType classifies the nearer date into a detail type and saves
 * changed expected dates. That type is the input CheckNotificationFlag uses to allow one display
 * per day, and the input SaveNotifyFlag uses to turn off the matching flag.
 */
using static BBTCore.HabituationLogic;
using static BBTCore.ValneVikInfoLogic;

namespace BBTCore
{
    public class HabituationFacade
    {
        /// <summary>
        /// 馴化詳細タイプ
        /// </summary>
        public enum HabituationDetailType
        {
            /// <summary>
            /// Mens values refer to the expected menstruation date and Ovul values to the expected
            /// ovulation date; the four-day types are the only ones that also need recent
            /// temperature records.
            /// </summary>
            MensFourDayBefore, //生理前4日間
            MensDuringOneDayFromThreeDayBefore, //生理前3日間以内から生理1日間
            MensOnTheDay, //生理当日
            OvulFourDayBefore, //排卵前4日間
            OvulDuringOneDayFromThreeDayBefore, //排卵前3日間以内から排卵1日間
            OvulOnTheDay, //排卵当日
            None //なし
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
        /// 体温ロジック
        /// </summary>
        public TemperatureLogic temperatureLogic = new TemperatureLogic();

        /// <summary>
        /// 馴化情報ロジック
        /// </summary>
        public HabituationLogic habituationLogic = new HabituationLogic();

        /// <summary>
        /// 生理予定マスタロジック
        /// </summary>
        public ExpectedMasterLogic expectedMasterLogic = new ExpectedMasterLogic();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dao"></param>
        public HabituationFacade(IValneVikInfoDao dao)
        {
            valneVikInfoLogic = new ValneVikInfoLogic(dao);
        }

        /// <summary>
        /// 馴化詳細情報を取得する
        /// </summary>
        /// <param name="diffDate">デフ値</param>
        /// <returns>馴化の詳細情報</returns>
        public HabituationDetailType CheerHabituationDetailType(ProfileDto.HopeTypeCode hopeType, out int diffDate)
        {
            // Menstruation is checked first. If its date lies in the window, ovulation is not
            // examined, even when the menstruation result is None, e.g. for a pregnancy hope type.
            HabituationDetailType resultType = HabituationDetailType.None;
            DateTime nextMenstruation = DateUtils.NullDate;
            DateTime nextOvulation = DateUtils.NullDate;

            // ValneVik ユーザー情報の取り込み
            if (valneVikInfoLogic.GetClientToken() != null)
            {
                var expectedMaster = expectedMasterLogic.Get();
                nextMenstruation = expectedMaster == null ? DateUtils.NullDate : expectedMaster.Menstruation;
                nextOvulation = expectedMaster == null ? DateUtils.NullDate : expectedMaster.Ovulation;
            } else {
                // Same order as elsewhere: average cycle, then next menstruation, then ovulation
                // from both.
                var menstruationList = menstruationLogic.Get();
                var recentMenstruation = menstruationLogic.GetRecentDate(menstruationList);
                var averageCycle = calculationLogic.CalculateAverageCycle(menstruationList);
                nextMenstruation = calculationLogic.CalculateMenstruationPeriod(recentMenstruation, averageCycle);
                nextOvulation = calculationLogic.CalculateOvulationDay(recentMenstruation, nextMenstruation, averageCycle);
            }

            var habituation = habituationLogic.Get();
            // Stays 0 when neither date lies in the window.
            var diffDateValue = 0;

            if (IsValidDate(nextMenstruation))
            {
                resultType = CheckHabituationDetailType(nextMenstruation, DisplayNotificationType.menstruation, hopeType, out diffDateValue);
            }
            else if (IsValidDate(nextOvulation))
            {
                resultType = CheckHabituationDetailType(nextOvulation, DisplayNotificationType.ovulation, hopeType, out diffDateValue);
            }

            // The stored expected dates are rewritten only when either one has changed, so an
            // unchanged prediction causes no save.
            if (habituation.MenstruationExpectationDay != nextMenstruation ||
                habituation.OvulationExpectationDay != nextOvulation)
            {
                habituationLogic.SaveOrEditHabituation(nextMenstruation, nextOvulation);
            }
            
            diffDate = diffDateValue;
            return resultType;
        }

        /// <summary>
        /// 馴化のチェックフラグチェック
        /// </summary>
        /// <param name="type">馴化詳細タイプ</param>
        /// <returns></returns>
        public bool CheckNotificationFlag(HabituationDetailType type)
        {
            // Shows a reminder at most once per day: once a true result has stored today as the
            // displayed day, later calls on the same day return false.
            var habituation = habituationLogic.Get();
            var notificationFlag = false;
            if (habituation.DisplayedDay != DateTime.Today)
            {
                // Before-window and within-window types follow the stored flag for their kind;
                // None and the on-the-day types get no value from this switch.
                switch (type)
                {
                    case HabituationDetailType.MensDuringOneDayFromThreeDayBefore:
                    case HabituationDetailType.MensFourDayBefore:
                        notificationFlag = habituation.MenstruationNotificationFlag;
                        break;
                    case HabituationDetailType.OvulDuringOneDayFromThreeDayBefore:
                    case HabituationDetailType.OvulFourDayBefore:
                        notificationFlag = habituation.OvulationNotificationFlag;
                        break;
                }

                // 当日はフラグに関係なく表示する
                if (type == HabituationDetailType.OvulOnTheDay || type == HabituationDetailType.MensOnTheDay)
                {
                    notificationFlag = true;
                }

                if (notificationFlag)
                {
                    // Recording today is what blocks a second display on the same day.
                    habituationLogic.SaveOrEditHabituation(DateTime.Today);
                }
            }

            return notificationFlag;
        }

        /// <summary>
        /// 馴化の通知フラグを保存する
        /// </summary>
        /// <param name="type">馴化詳細タイプ</param>
        public void SaveNotifyFlag(HabituationDetailType type)
        {
            // Every menstruation type clears the menstruation flag and every ovulation type the
            // ovulation flag; None changes nothing.
            switch (type)
            {
                case HabituationDetailType.MensDuringOneDayFromThreeDayBefore:
                case HabituationDetailType.MensFourDayBefore:
                case HabituationDetailType.MensOnTheDay:
                    habituationLogic.SaveOrEditHabituation(false, DisplayNotificationType.menstruation);
                    break;
                case HabituationDetailType.OvulDuringOneDayFromThreeDayBefore:
                case HabituationDetailType.OvulFourDayBefore:
                case HabituationDetailType.OvulOnTheDay:
                    habituationLogic.SaveOrEditHabituation(false, DisplayNotificationType.ovulation);
                    break;
            }
        }

        /// <summary>
        /// 初回記録の起動時に記録カレンダー未完了の場合、生理終了日の馴化情報を更新し過去の馴化情報のチェックを外して起動しないようにする。
        /// </summary>
        public virtual void ClearAllNotifyFlag()
        {
            // Recomputes both expected dates the same way as CheerHabituationDetailType and saves
            // them without comparing or classifying anything.
            var nextMenstruation = DateUtils.NullDate;
            var nextOvulation = DateUtils.NullDate;

            // ValneVik ユーザー情報の取り込み
            if (valneVikInfoLogic.GetClientToken() != null)
            {
                var expectedMaster = expectedMasterLogic.Get();
                nextMenstruation = expectedMaster == null ? DateUtils.NullDate : expectedMaster.Menstruation;
                nextOvulation = expectedMaster == null ? DateUtils.NullDate : expectedMaster.Ovulation;
            } else {
                var menstruationList = menstruationLogic.Get();
                var recentMenstruation = menstruationLogic.GetRecentDate(menstruationList);
                var averageCycle = calculationLogic.CalculateAverageCycle(menstruationList);
                nextMenstruation = calculationLogic.CalculateMenstruationPeriod(recentMenstruation, averageCycle);
                nextOvulation = calculationLogic.CalculateOvulationDay(recentMenstruation, nextMenstruation, averageCycle);
            }

            habituationLogic.SaveOrEditHabituation(nextMenstruation, nextOvulation);
        }

        /// <summary>
        /// 有効な月経、排卵であるか<br/>
        /// ValneVik も統合し無くなった
        /// </summary>
        /// <param name="expectedDate"></param>
        /// <returns></returns>
        private bool IsValidDate(DateTime expectedDate)
        {
            // Both bounds are midnight values and inclusive: with today the 10th, anything from
            // the 10th at 00:00 to the 14th at 00:00 passes.
            return DateTime.Today <= expectedDate && expectedDate <= DateTime.Today.AddDays(4);
        }

        /// <summary>
        /// 馴化の詳細情報をチェックする
        /// </summary>
        /// <param name="expectedDate">月経日、排卵日</param>
        /// <param name="type">通知種別(生理：0、排卵：1）</param>
        /// <param name="diffDate">遷移差分</param>
        /// <returns>馴化アイコン詳情報</returns>
        private HabituationDetailType CheckHabituationDetailType(
            DateTime expectedDate, DisplayNotificationType type, ProfileDto.HopeTypeCode hopeType, out int diffDate)
        {
            diffDate = 0;
            // Whole days between the expected date's date part and today, e.g. today the 10th and
            // expected the 13th gives 3; it is set before any early return, so the caller receives
            // it even when the result is None.
            diffDate = (expectedDate.Date - DateTime.Today).Days;
            if (type == DisplayNotificationType.menstruation)
            {
                // Menstruation reminders are suppressed for the pregnancy and undefined hope
                // types; ovulation reminders are not.
                if (hopeType == ProfileDto.HopeTypeCode.Pregnancy ||
                    hopeType == ProfileDto.HopeTypeCode.Undefine)
                {
                    return HabituationDetailType.None;
                }
            }

            if (diffDate == 0)
            {
                return (DisplayNotificationType.menstruation == type)
                    ? HabituationDetailType.MensOnTheDay
                    : HabituationDetailType.OvulOnTheDay;
            }

            if (1 <= diffDate && diffDate <= 3)
            {
                return (DisplayNotificationType.menstruation == type)
                    ? HabituationDetailType.MensDuringOneDayFromThreeDayBefore
                    : HabituationDetailType.OvulDuringOneDayFromThreeDayBefore;
            }

            // Four days out, a reminder also needs at least three temperature records in the range
            // from six days ago to yesterday; e.g. two readings in that span give None.
            if (diffDate == 4)
            {
                var temperatureList = temperatureLogic.GetWithRange(
                    DateTime.Today.AddDays(-6),
                    DateTime.Today.AddDays(-1));
                if (3 <= temperatureList.Count)
                {
                    return (DisplayNotificationType.menstruation == type)
                        ? HabituationDetailType.MensFourDayBefore
                        : HabituationDetailType.OvulFourDayBefore;
                }
            }

            // Any other offset, such as five or more days or a past date, gives None.
            return HabituationDetailType.None;
        }
    }
}
