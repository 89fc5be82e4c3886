using System;

namespace BBTCore
{
    /// <summary>
    /// ValneVikの生理日マージ用画面に関するDTO
    /// </summary>
    public class ValneVikMergeMenstruationCellViewDto
    {
        /// <summary>
        /// ValneVikからの日付ボタンDTO
        /// </summary>
        public ValneVikMergeMenstruationButtonDto ValneVikButtonDto { get; set; }

        /// <summary>
        /// ValneVikへの日付ボタンDTO
        /// </summary>
        public ValneVikMergeMenstruationButtonDto AppButtonDto { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ValneVikMergeMenstruationCellViewDto(MenstruationMaster masterEntity,
                                                    Menstruation localEntity)
        {
            // Without a master entity both ValneVik dates are NullDate, so the button shows as
            // empty.
            if (masterEntity != null)
            {
                ValneVikButtonDto = new ValneVikMergeMenstruationButtonDto()
                {
                    StartDate = masterEntity.Start,
                    EndtDate = masterEntity.End = (masterEntity.End != DateUtils.NullDate) ? masterEntity.End : DateUtils.NullDate,
                };
            }
            else
            {
                ValneVikButtonDto = new ValneVikMergeMenstruationButtonDto()
                {
                    StartDate = DateUtils.NullDate,
                    EndtDate = DateUtils.NullDate,
                };
            }

            // Only StartDate is set for the app side. EndtDate keeps its default value.
            AppButtonDto = new ValneVikMergeMenstruationButtonDto()
            {
                StartDate = (localEntity != null) ? localEntity.StartDay : DateUtils.NullDate
            };
        }

        /// <summary>
        /// ValneVikとアプリの直近日を返却
        /// </summary>
        /// <returns>ValneVikとアプリの直近日</returns>
        public DateTime LatestDateInProperty()
        {
            // On a tie, the ValneVik date is returned. Both are equal then, so the result is the
            // same.
            return (AppButtonDto.StartDate > ValneVikButtonDto.StartDate) ? AppButtonDto.StartDate : ValneVikButtonDto.StartDate;
        }

        /// <summary>
        /// 日付が同じかどうか
        /// </summary>
        /// <returns>trueで同じ、falseで異なる</returns>
        public bool IsSameDateInProperty()
        {
            return ValneVikButtonDto.StartDate == AppButtonDto.StartDate;
        }

        /// <summary>
        /// ValneVikの生理情報をStringに変換して返却する
        /// </summary>
        /// <returns>ValneVikの生理情報の文字列</returns>
        public string ToLinkMenstruatinString()
        {
            return ValneVikButtonDto.ToMenstruationString();
        }

        /// <summary>
        /// アプリの生理情報をStringに変換して返却する
        /// </summary>
        /// <returns>アプリの生理情報の文字列</returns>
        public string ToLocalMenstruationString()
        {
            return AppButtonDto.ToMenstruationString();
        }
    }
}
