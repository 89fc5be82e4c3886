using System;
using SQLite;

namespace BBTCore
{
    /// <summary>
    /// 月経マスタ
    /// </summary>
    public class MenstruationMaster : LocalMasterBase
    {
        /// <summary>
        /// IDに使われる値
        /// 開始日
        /// </summary>
        [PrimaryKey]
        public DateTime Start { get; set; }

        /// <summary>
        /// 終了日
        /// </summary>
        public DateTime End { get; set; }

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
        public override DateTime GetDate() {
            // The start date is the primary key, so two periods cannot begin on the same stored
            // date.
            return Start;
        }
    }
}
