using System;
using SQLite;

namespace BBTCore
{
    /// <summary>
    /// 前回以前の妊娠可能な日を格納するテーブル(常に1月分のレコードを保有)
    /// </summary>
    public class PastPregnancyPossibleMaster
    {
        /// <summary>
        /// 妊娠可能対象日
        /// 日付
        /// </summary>
        [PrimaryKey]
        public DateTime Date { get; set; }

        /// <summary>
        /// 妊娠可能対象日、レコードが存在しない場合は妊娠可能性対象なし
        /// 文字列：HIGH,MEDIUM,LOWのいずれか
        /// </summary>
        public string PregnancyPossible { get; set; }
    }
}
