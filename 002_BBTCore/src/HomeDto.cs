using System;

namespace BBTCore
{
    /// <summary>
    /// ホーム画面の情報を保持するDTO
    /// </summary>
    public class HomeDto
    {
        /// <summary>
        ///    次回の生理
        /// </summary>
        public DateTime NextMenstruation {get;set;}

        /// <summary>
        ///    次回の排卵日
        /// </summary>
        public DateTime NextOvulation {get;set;}

        /// <summary>
        ///   平均周期
        /// </summary>
        public int AverageCycle {get;set;}

        /// <summary>
        ///    生理の記録数
        /// </summary>
        public int MenstruationCount {get;set;}

        /// <summary>
        ///   月経可能性
        /// </summary>
        public HomeFacade.MenstruationPossibilityType PregnancyPossible {get;set;}
    }
}
