namespace BBTCore
{
    /// <summary>
    /// NetWorkResultCode
    /// </summary>
    public enum NetWorkResultCode
    {
        /// <summary>
        /// インターネット非接続
        /// </summary>
        GeneralError = 1000,

        /// <summary>
        /// タイムアウト
        /// </summary>
        Timeout = 1001,

        /// <summary>
        /// OK
        /// </summary>
        OK = 200,

        /// <summary>
        /// Bad Request
        /// </summary>
        BadRequest = 400,

        /// <summary>
        /// Unauthorized
        /// </summary>
        Unauthorized = 401,

        /// <summary>
        /// Forbidden
        /// </summary>
        Forbidden = 403,

        /// <summary>
        /// Not Found
        /// </summary>
        NotFound = 404,

        /// <summary>
        /// 内部サーバーエラー
        /// </summary>
        InternalServerError = 500,

        /// <summary>
        /// サービス利用不可
        /// </summary>
        ServiceUnavailable = 503
    }
}
