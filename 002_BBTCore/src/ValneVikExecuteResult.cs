/*
 * Outcome codes for ValneVik operations in numeric bands: 1 to 8 and 99 for server errors, 100 and
 * up for communication results, and negative values for other failures.
 */
namespace BBTCore
{
    public enum ValneVikExecuteResult
    {
        // プロトタイプアプリと同様のコードを8で止めてる。

        ServerIsUnderMaintenance = 1,       // 001	サーバー側でエラーが発生
        InvalidParameter = 2,               // 002	パラメータが不正
        ClientIdIsOutOfAuthorization = 3,   // 003	認可が有効でない
        InvalidClientToken = 4,             // 004	クライアントトークン不正
        InvalidAccessToken = 5,             // 005	アクセストークン不正
        InvalidClientId = 6,                // 006	クライアントID不正
        ClientIdIsNotFound = 7,             // 007	クライアントID不一致
        APIPermissionDeny = 8,              // 008	API権限なし

        UnknownError = 99,                  // まれによく分からないエラー

        // 暫定 ValneVikに関する通信処理は100から。
        Success = 100,
        NetworkError = 101,
        InvalidDateForGet = 102,
        InvalidDateForSaveOrDelete = 103,
        LocalDataIsNotLatest = 104,
        DiskSpaceShortage = 105,
        RegisterTargetMenstruationIsExist = 106,
        DeleteTargetMenstruationIsNotFound = 107,

        /// <summary>
        /// Failures appear among both negative and positive values, such as 1 to 8 and 101, so sign
        /// alone does not tell success from failure.
        /// </summary>
        ExpectedError = -100,

        BannedNickname = -101,

        DataExistInValneVik = -102,

        GetExpectedDataIsFailed = -200,

        /// <summary>
        /// 250 and 1515 lie outside the 100-to-107 run, so code that tests ranges must list them
        /// separately.
        /// </summary>
        UpdateMenstruationData = 250,


        DefaultError = -9999,

        UnauthorizedC003 = -9998,

        UnauthorizedOther = -9997,
        FailureDailyEventMigration = 1515
    }
}
