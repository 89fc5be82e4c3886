/*
 * Maps cycle and profile input onto the small nested enums declared below. ToStage and
 * ToMenstrualCycle fold each Prophase/Anaphase pair of StageLogic stage types into one colour
 * group. ToForecastCountDown reports whether the next menstruation or ovulation falls within four
 * days. ToHopeType and GetUserType reduce a profile code and a token to their own enums. The
 * methods keep no state, but several read DateTime.Today, so their results can change from one
 * calendar day to the next; Key holds string constants grouped beside the enums.
 */
using System;

#nullable enable

namespace BBTCore
{
    public class AdParam
    {
        /// <summary>
        /// 対象の日付が決まったら以下に対応する広告が決まる。
        /// ・直近2度の生理実績日の間の場合は、今段
        /// ・生理実績日が次の生理予定日の場合は、次段
        /// </summary>
        /// <param name="stageType"></param>
        /// <param name="nextMenstruation"></param>
        /// <returns></returns>
        public Stage ToStage(StageLogic.StageType stageType, DateTime nextMenstruation)
        {
            // 生理予定日を過ぎたら、生理予定日以外
            if ((nextMenstruation != DateUtils.NullDate) && (nextMenstruation <= DateTime.Today))
            {
                // An overdue forecast takes priority over the stage: any known next date at or
                // before today's midnight returns OverMenstruation before stageType is looked at.
                return Stage.OverMenstruation;
            }
            // Prophase and Anaphase of one colour give the same value; StageNone and any value not
            // listed give UnKnown.
            switch (stageType)
            {
                case StageLogic.StageType.StageNone:
                    return Stage.UnKnown;
                case StageLogic.StageType.StageBlueProphase:
                case StageLogic.StageType.StageBlueAnaphase:
                    return Stage.Blue;
                case StageLogic.StageType.StagePinkProphase:
                case StageLogic.StageType.StagePinkAnaphase:
                    return Stage.Pink;
                case StageLogic.StageType.StageYellowProphase:
                case StageLogic.StageType.StageYellowAnaphase:
                    return Stage.Yellow;
                case StageLogic.StageType.StageGreenProphase:
                case StageLogic.StageType.StageGreenAnaphase:
                    return Stage.Green;
                default:
                    return Stage.UnKnown;
            }
        }

        public ForecastCountDown ToForecastCountDown(DateTime nextMenstruation, DateTime nextOvulation)
        {
            // 優先度は変更しないよう
            var joined = CalcDateDiff(true, nextMenstruation);
            // Menstruation is checked first and ovulation only when that yields None, so with
            // menstruation due in 2 days and ovulation today the result is
            // MensDuringOneDayFromThreeDayBefore.
            if (joined != ForecastCountDown.None)
            {
                return joined;
            }
            return CalcDateDiff(false, nextOvulation);
        }

        private ForecastCountDown CalcDateDiff(bool isMensturation, DateTime forecastDate)
        {
            // Past dates fail this test and give None; DateTime.Today is midnight, so any time on
            // today's date passes.
            if (forecastDate >= DateTime.Today)
            {
                // Whole days between the two dates, with the time of day dropped from
                // forecastDate; a date three days ahead gives 3, which the next checks turn into
                // the one-to-three-days value.
                var diff = (forecastDate.Date - DateTime.Today).Days;
                if (diff == 0)
                {
                    return (isMensturation) ? ForecastCountDown.MensOnTheDay : ForecastCountDown.OvulOnTheDay;
                }

                if ((diff >= 1) && (diff <= 3))
                {
                    return (isMensturation) ? ForecastCountDown.MensDuringOneDayFromThreeDayBefore : ForecastCountDown.OvulDuringOneDayFromThreeDayBefore;
                }

                if (diff == 4)
                {
                    return (isMensturation) ? ForecastCountDown.MensFourDayBefore : ForecastCountDown.OvulFourDayBefore;
                }
            }

            // Reached for past dates and for dates five or more days ahead.
            return ForecastCountDown.None;
        }

        public HopeStage ToHopeType(ProfileDto.HopeTypeCode hopeType)
        {
            // Pregnancy is the fallback, so every HopeTypeCode other than DuringPregnancy and
            // BirthControl maps to it.
            var type = HopeStage.Pregnancy;
            if (hopeType == ProfileDto.HopeTypeCode.DuringPregnancy)
            {
                type = HopeStage.DuringPregnancy;
            }
            else if (hopeType == ProfileDto.HopeTypeCode.BirthControl)
            {
                type = HopeStage.BirthControl;
            }

            return type;
        }
        public user GetUserType(string? clientToken)
        {
            var user = BBTCore.AdParam.user.localuser;
            // A null or empty token gives localuser; any other string, even whitespace, gives
            // loginuser.
            if (string.IsNullOrEmpty(clientToken))
            {
                user = BBTCore.AdParam.user.localuser;
            }
            else 
            {
                user = BBTCore.AdParam.user.loginuser;
            }
            return user;
        }

        //2023/11/02-月経周期の所得
        public MenstrualCycle ToMenstrualCycle(StageLogic.StageType stageType)
        {
            // Same colour grouping as ToStage but without the overdue-date check, so a cycle past
            // its forecast still reports its stage's period.
            switch (stageType)
            {
                case StageLogic.StageType.StageNone:
                    return MenstrualCycle.shuuki_ijo;
                case StageLogic.StageType.StageBlueProphase:
                case StageLogic.StageType.StageBlueAnaphase:
                    return MenstrualCycle.gekkeiki;
                case StageLogic.StageType.StagePinkProphase:
                case StageLogic.StageType.StagePinkAnaphase:
                    return MenstrualCycle.ranhouki;
                case StageLogic.StageType.StageYellowProphase:
                case StageLogic.StageType.StageYellowAnaphase:
                    return MenstrualCycle.outaiki;
                case StageLogic.StageType.StageGreenProphase:
                case StageLogic.StageType.StageGreenAnaphase:
                    return MenstrualCycle.outaikoki;
                default:
                    return MenstrualCycle.shuuki_ijo;
            }
        }


        /// <summary>
        /// Each member is const, so its text is compiled into every caller that reads it.
        /// </summary>
        public class Key
        {
            public const string Stage = "t-note_c";
            public const string UsePeriod = "t-note_d";
            public const string ForecastCountDown = "t-note_cd";
            public const string Window = "w";
            public const string HopeStage = "t-note_s";
            public const string ColumnListBarnner = "t_note_c_s";
            public const string position = "t_note_app_position";

            public const string menstrualCycle = "t_note_menstrual_c";

            public const string cycleError = "t_note_cycle_error";

            public const string dfpUser = "t_note_id";


        }

        /// <summary>
        /// OverMenstruation is produced only by the overdue check in ToStage, never by its stage
        /// switch.
        /// </summary>
        public enum Stage
        {
            UnKnown,
            Blue,
            Pink,
            Yellow,
            Green,
            OverMenstruation,
        }

        public enum UsePeriod
        {
            Under60Days,
            Over60Days,
        }

        public class MenstruationParams
        {
            /// <summary>
            /// Both properties start at their enum's first member (MensFourDayBefore and UnKnown),
            /// not at None.
            /// </summary>
            public ForecastCountDown ForecastCountDown { get; set; }
            public Stage Stage { get; set; }
        }

        public enum ForecastCountDown
        {
            MensFourDayBefore,
            MensDuringOneDayFromThreeDayBefore,
            MensOnTheDay,
            OvulFourDayBefore,
            OvulDuringOneDayFromThreeDayBefore,
            OvulOnTheDay,
            /// <summary>
            /// Returned by CalcDateDiff when the date is past or five or more days away.
            /// </summary>
            None,
        }

        public enum HopeStage
        {
            DuringPregnancy,
            BirthControl,
            /// <summary>
            /// Fallback result of ToHopeType.
            /// </summary>
            Pregnancy,
        }

        public enum user
        {
            localuser,
            loginuser
        }

        public enum Position
        {
            top_bottom, //TOP画面の下部バナー
            top_pregnant_top, //TOP画面の妊娠中表示の上部バナー
            graph_bottom,
            menstruation_management_bottom,
            column_list_top,
            column_list_bottom,
            setting_bottom,
            support_bottom,
            knowledge_bottom,
            menu_tosite,
            graphimage,
            countdown_ovaluation,
            countdown_menstrual,
            usageGuide_bottom
        }

        //月経関連追加-2023/11/02-月経周期
        public enum MenstrualCycle
        {
            gekkeiki,
            ranhouki,
            outaiki,
            outaikoki,
            /// <summary>
            /// Result for StageNone and for any unlisted stage in ToMenstrualCycle.
            /// </summary>
            shuuki_ijo

        }
        public enum CycleError
        {
            choka,
            cycle_error,
            cycle_normal,
            non_input_menstruation,
        }
    }
}
