using System;

namespace BBTCore
{
    /// <summary>
    ///  通知に使用するパラメータのDTO
    /// </summary>
    public class NotificationDto
    {
        /// <summary>
        /// 次回の生理の始まる日
        /// </summary>
        public DateTime NextMenstruation { get; set; }

        /// <summary>
        /// 次回の排卵日
        /// </summary>
        public DateTime NextOvulation { get; set; }
    }
}
