/*
 * Holds the State text of the charge status reply as a plain data object.
 */
namespace BBTCore
{
    /// <summary>
    /// 課金状態確認APIの応答
    /// </summary>
    public class ChargeStatusJson
    {
        public string State { get; set; }
    }
}
