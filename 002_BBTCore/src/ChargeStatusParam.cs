namespace BBTCore
{    /// <summary>
    /// 有料会員判定結果
    /// </summary>
    public class ChargeStatusParam
    {        /// <summary>
        /// 端末固有トークン
        /// </summary>
        public string? ClientToken { get; set; }
        /// <summary>
        /// プラットフォーム区分
        /// </summary>
        public string? PlatformKind { get; set; }
    }
}
