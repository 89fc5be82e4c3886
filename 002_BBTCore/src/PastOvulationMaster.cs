using System;
using SQLite;

namespace BBTCore
{
    /// <summary>
    /// 前回以前の排卵日を格納するテーブル(常に1月分のレコードを保有)
    /// </summary>
    public class PastOvulationMaster
    {
        /// <summary>
        /// 排卵予定日
        /// </summary>
        public DateTime OvulationDate { get; set; }
    }
}
