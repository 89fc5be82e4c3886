/*
 * Empty abstract data-contract base that outgoing message classes derive from.
 */
using System.Runtime.Serialization;

namespace BBTCore
{
    /// <summary>
    /// 送信時に使われる共通利用クラス
    /// </summary>
    [DataContract]
    public abstract class BaseValneVikSend
    {
        protected BaseValneVikSend()
        {
        }
    }
}
