using System;
using SQLite;

namespace BBTCore
{
    /// <summary>
    /// 今日のヘルスマスタ
    /// </summary>
    public class DailyHealthMaster : LocalMasterBase
    {
        /// <summary>
        /// IDに使われる値
        /// 記録日
        /// </summary>
        [PrimaryKey]
        public DateTime RecordDate { get; set; }

        /// <summary>
        /// 服薬
        /// </summary>
        public bool Medicine { get; set; }

        /// <summary>
        /// 飲酒
        /// </summary>
        public bool Drink { get; set; }

        /// <summary>
        /// 夜ふかし
        /// </summary>
        public bool StayingUp { get; set; }

        /// <summary>
        /// 就寝時間の変化
        /// </summary>
        public bool TimeShifted { get; set; }

        /// <summary>
        /// 排卵日
        /// </summary>
        public bool Ovulation { get; set; }

        /// <summary>
        /// 排卵チェッカー
        /// </summary>
        public string OvulationChecker { get; set; }

        /// <summary>
        /// 出血
        /// </summary>
        public bool AbnormalBlood { get; set; }

        /// <summary>
        /// 腹痛
        /// </summary>
        public bool AbdominalPain { get; set; }

        /// <summary>
        /// 生理痛
        /// </summary>
        public bool MenstrualPain { get; set; }

        /// <summary>
        /// 排卵痛
        /// </summary>
        public bool OvulationPain { get; set; }

        /// <summary>
        /// おりものの量（0：指定なし, 1：少量, 2：大量）
        /// </summary>
        public int LeukorrheaQuantity { get; set; }

        /// <summary>
        /// おりものの粘性（1：さらさら, 2：粘着性あり, 3：クリーム状, 4：水っぽい, 39：おきものシート）
        /// </summary>
        public int LeukorrheaViscosity { get; set; }

        /// <summary>
        /// おりものの色（1：なし, 2：白, 3：透明, 4：黄色, 5：茶色, 6：ピンク, 7：赤色）
        /// </summary>
        public int LeukorrheaColor { get; set; }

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
            // The record date is the primary key, so a second save for the same date overwrites
            // that day's entry.
            return RecordDate;
        }
    }
}
