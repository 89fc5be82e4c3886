using System;

namespace BBTCore
{
    /// <summary>
    /// 初期化データ作成に使用するデータを保持するdto
    /// </summary>
    public class FirstFlowInitDto
    {
        /// <summary>
        /// 最近の月経日
        /// </summary>
        public DateTime RecentMenstruationDate { get; set; }

        public DateTime PastTwiceMenstruationDate { get; set; }

        /// <summary>
        /// 周期
        /// </summary>
        public int Cycle { get; set; }

        /// <summary>
        /// 希望の状態をあらわす
        /// </summary>
        public enum HopeTypeCode
        {
            /// <summary>
            /// Undefine is the default value 0, so HopeType stays Undefine until it is set.
            /// </summary>
            Undefine, // 未設定
            BirthControl, // 妊娠したくないので管理したい
            Pregnancy, // 妊娠したいので管理したい
            DuringPregnancy, // 妊娠中
        }

        /// <summary>
        /// 希望の状態を表す
        /// </summary>
        public HopeTypeCode HopeType { get; set; }
    }
}
