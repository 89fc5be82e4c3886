namespace BBTCore
{
    /// <summary>
    /// 通信結果（結果コードと受信データ）
    /// </summary>
    public class NetWorkResult<T>
    {
        public NetWorkResultCode Code { get; private set; }

        /// <summary>
        /// Deserialised body of an OK reply; default otherwise.
        /// </summary>
        public T Value { get; private set; }

        public NetWorkResult(NetWorkResultCode code, T value = default)
        {
            Code = code;
            Value = value;
        }

        public bool IsFailure()
        {
            return Code != NetWorkResultCode.OK;
        }
    }
}
