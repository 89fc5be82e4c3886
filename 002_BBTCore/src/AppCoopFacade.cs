/*
 * Wraps the app-linkage network access object behind a small facade. The first constructor packs
 * the client token and platform kind into an AppCoopHeaderParam and builds its own
 * AppCoopNetworkDao from it, while the second takes a ready-made one. GetOneTimeTokenAsync
 * forwards the optional expiry in seconds to that object and hands back either the token JSON or
 * null.
 */
using BBTCore;
using System.Threading.Tasks;

namespace BBTCore {
    /// <summary>
    /// アプリ連携ファサード
    /// </summary>
    public class AppCoopFacade {
        /// <summary>
        /// Set once by either constructor, so the header values stay fixed for the facade's
        /// lifetime.
        /// </summary>
        private AppCoopNetworkDao _networkDao;

        /// <summary>
        /// AppCoopFacadeコンストラクタ
        /// </summary>
        /// <param name="clientToken">Clientトークン</param>
        /// <param name="platformKind">プラットフォーム種別</param>
        public AppCoopFacade(string clientToken, string platformKind) {

            // ヘッダーパラメータを生成
            AppCoopHeaderParam headerParam = new AppCoopHeaderParam {
                ClientToken = clientToken,
                PlatformKind = platformKind
            };
            // logicインスタンス生成
            this._networkDao = new AppCoopNetworkDao(headerParam);
        }

        /// <summary>
        /// AppCoopFacadeコンストラクタ（テスト用）
        /// </summary>
        public AppCoopFacade(AppCoopNetworkDao networkDao) {
            this._networkDao = networkDao;
        }

        /// <summary>
        /// 使い捨てトークン取得API
        /// </summary>
        /// <param name="expiresDuration">有効期限(秒)</param>
        /// <returns>使い捨てトークン jsonクラス</returns>
        public async Task<AppCoopOnetimeTokenJson> GetOneTimeTokenAsync(int? expiresDuration) {

            // logicを実行
            NetWorkResult<AppCoopOnetimeTokenJson> oneTimeToken = await this._networkDao.GetOneTimeTokenAsync(expiresDuration);
            // Any result that IsFailure reports is collapsed to null, so callers cannot tell one
            // failure cause from another.
            if (oneTimeToken.IsFailure()) {
                // 失敗時はnullを返す
                return null;
            }
            // 成功時は結果を返す
            return oneTimeToken.Value;
        }
    }
}
