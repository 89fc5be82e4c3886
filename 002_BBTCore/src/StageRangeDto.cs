using System;

namespace BBTCore
{
    /// <summary>
    /// ４週刊ステージ型
    /// </summary>
    public class StageRangeDto
    {
        /// <summary>
        /// ステージのタイプ
        /// </summary>
        public enum FourStageType
        {
            /// <summary>
            /// StageNone is the default value of an unset stageNo.
            /// </summary>
            StageNone,
            StageBlue,           //ステージ：生理・生理ヤマ（デフォルトではあるが、もし該当しなかった場合）
            StagePink,           //ステージ：卵子・卵胞期ヤマ（最高体温日＋１日目から２週間）
            StageYellow,         //ステージ：黄体期（卵胞期終了〜次の生理開始）ハリ
            /// <summary>
            /// Blue through Green give the stage order used by BodyFacade when it maps stages to
            /// index numbers.
            /// </summary>
            StageGreen,          //ステージ：次周期の生理ヤマ
        }
            
        /// <summary>
        /// 該当のステージ
        /// </summary>
        public FourStageType stageNo { get; set; }
        /// <summary>
        /// ステージの開始
        /// </summary>
        public DateTime start { get; set; }
        /// <summary>
        /// ステージの終了
        /// </summary>
        public DateTime end { get; set; }
    }
}
