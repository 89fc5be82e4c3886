using System;

namespace BBTCore
{
    /// <summary>
    /// 基底マスタ
    /// </summary>
    public class LocalBase
    {
        /// <summary>
        /// 日付を取得する。
        /// </summary>
        public virtual DateTime GetDate()
        {
            // Subclasses must override this; calling it on the base type always throws.
            throw new NotImplementedException();
        }
    }
}
