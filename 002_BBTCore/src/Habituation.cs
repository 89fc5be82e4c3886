using System;
using SQLite;

namespace BBTCore
{
    /// <summary>
    /// インテントに持ち込むデータクラス
    /// </summary>
    public class Habituation
    {
        /// <summary>
        /// 強制プライマリーキー
        /// 何の意味もないがモデルレコードが増えないとSQLiteクエリがうまくいかないので必要
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// 表示年月
        /// </summary>
        public DateTime DisplayedDay { get; set; }

        /// <summary>
        /// 月経予定日
        /// </summary>
        public DateTime MenstruationExpectationDay { get; set; }

        /// <summary>
        /// 排卵予定日
        /// </summary>
        public DateTime OvulationExpectationDay { get; set; }

        /// <summary>
        /// 月経の通知オプション
        /// </summary>
        public bool MenstruationNotificationFlag { get; set; }

        /// <summary>
        /// 排卵の通知オプション
        /// </summary>
        public bool OvulationNotificationFlag { get; set; }

        /// <summary>
        /// 作成日
        /// </summary>
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// 更新日
        /// </summary>
        public DateTime UpdatedAt { get; set; }
    }
}
