using System;

namespace BBTCore
{
    /// <summary>
    ///   各日にちの情報を保存or編集する時に使用するデータクラス
    /// </summary>
    public class IconPlotDto
    {
        /// <summary>
        ///   コンストラクタ
        /// </summary>
        public IconPlotDto()
        {
            this.IsSex = false;
            this.IsMemo = false;
            this.IsOvulation = false;
            this.IsCondition = false;
        }

        /// <summary>
        ///  当日の日付
        /// </summary>
        public DateTime Day { get; set; }

        /// <summary>
        ///  性交状態であるかどうか
        /// </summary>
        public bool IsSex { get; set; }

        /// <summary>
        ///  メモのコメントを記録しているかどうか
        /// </summary>
        public bool IsMemo { get; set; }

        /// <summary>
        ///  排卵日であるかどうか
        /// </summary>
        public bool IsOvulation { get; set; }

        /// <summary>
        ///  体調記録に何か記録しているかどうか
        /// </summary>
        public bool IsCondition { get; set; }
    }
}
