/*
 * Holds a menstruation start date, end date and selection state for one button, and formats the
 * dates for display.
 */
using System;

namespace BBTCore
{
    /// <summary>
    /// ValneVikの生理周期マージ状況ボタンのDTO
    /// </summary>
    public class ValneVikMergeMenstruationButtonDto
    {
        /// <summary>
        /// 生理開始日
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// 生理終了日
        /// </summary>
        public DateTime EndtDate { get; set; }

        /// <summary>
        /// 選択フラグ
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// 生理情報をStringに変換して返却する
        /// </summary>
        /// <returns>生理情報の文字列</returns>
        public virtual string ToMenstruationString()
        {
            var result = string.Format("");
 
            // A NullDate end shows the start alone; otherwise the result is start, a newline, then
            // "~" and end. For example, two dates give "start\n~end".
            if (EndtDate == DateUtils.NullDate)
            {
                result = string.Format("{0}", DateUtils.StringFromDate(StartDate));
            }
            else
            {
                result = string.Format("{0}\n~{1}", DateUtils.StringFromDate(StartDate), DateUtils.StringFromDate(EndtDate));
            }

            return result;
        }
    }
}
