using System;
using SQLite;

namespace BBTCore
{
    /// <summary>
    /// BBTマスタ
    /// </summary>
    public class BbtMaster : LocalMasterBase
    {
        /// <summary>
        /// IDに使われる値
        /// 記録日
        /// </summary>
        [PrimaryKey]
        public DateTime RecordDate { get; set; }

        /// <summary>
        /// BBTの値
        /// 摂氏
        /// </summary>
        public decimal Bbt { get; set; }

        /// <summary>
        /// 記録方法
        /// 0：計測, 1：手動
        /// </summary>
        public int InputType { get; set; }

        /// <summary>
        /// BBT計測機器の型番
        /// </summary>
        public string ModelInfo { get; set; }

        /// <summary>
        /// 作成日
        /// </summary>
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// 更新日
        /// </summary>
        public DateTime UpdatedAt { get; set; }

        /// <summary>
        /// 日付を取得する。
        /// </summary>
        public override DateTime GetDate()
        {
            // The record date is also the primary key, so there is at most one BBT row per stored
            // DateTime value.
            return RecordDate;
        }
    }
}
