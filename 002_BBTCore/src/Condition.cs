using System;
using SQLite;

namespace BBTCore
{
    /// <summary>
    /// One row per day keyed by Day. The leukorrhea values are stored as plain ints with no range
    /// check here.
    /// </summary>
    public class Condition : LocalBase
    {
        /// <summary>
        /// 一日につき、一体調記録なのでPrimaryKeyに指定
        /// </summary>
        [PrimaryKey]
        public DateTime Day { get; set; }

        /// <summary>
        /// 服薬の記録
        /// </summary>
        public bool MedicineFlag { get; set; }

        /// <summary>
        /// 飲酒の記録
        /// </summary>
        public bool DrinkFlag { get; set; }

        /// <summary>
        /// 計測時間
        /// </summary>
        public bool TimeFlag { get; set; }

        /// <summary>
        /// 夜更かし
        /// </summary>
        public bool LateFlag { get; set; }

        /// <summary>
        /// 性交渉
        /// </summary>
        public bool SexFlag { get; set; }

        /// <summary>
        /// 排卵日（手動）
        /// </summary>
        public bool OvulationFlg { get; set; }

        /// <summary>
        /// 排卵検査薬
        /// HIGH LOW サージ(テスト線＜コントロール線) POSITIVE(テスト線≧コントロール線)
        /// </summary>
        public string? OvulationChecker { get; set; }

        /// <summary>
        /// 出血
        /// </summary>
        public bool AbnormalBloodFlag { get; set; }

        /// <summary>
        /// 腹痛
        /// </summary>
        public bool AbdominalPainFlag { get; set; }

        /// <summary>
        /// 生理痛
        /// </summary>
        public bool MenstrualPainFlag { get; set; }

        /// <summary>
        /// 排卵痛
        /// </summary>
        public bool OvulationPainFlag { get; set; }

        /// <summary>
        /// 帯下（おりもの）:量
        /// </summary>
        public int LeukorrheaQuantity { get; set; }

        /// <summary>
        /// 帯下（おりもの）:粘性
        /// </summary>
        public int LeukorrheaViscosity { get; set; }

        /// <summary>
        /// 帯下（おりもの）:色
        /// </summary>
        public int LeukorrheaColor { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }

        /// <summary>
        /// LocalBaseのGetDateを実施する
        /// </summary>
        public override DateTime GetDate() => Day;
    }
}
