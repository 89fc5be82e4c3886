/*
 * Storage contract for the ValneVik link: records connection success, reads the client ID, saves,
 * reads and deletes the client token, and clears a flag.
 */
namespace BBTCore
{
    public interface IValneVikInfoDao
    {
        void SaveConnectionResultToValneVik(bool isSuccess);

        // クライアントIDの取得
        string GetClientId();

        // クライアントトークンの保存
        void SaveClientToken(string clientToken);

        // クライアントトークンの取得
        string GetClientToken();

        // クライアントトークンの削除
        void DeleteClientToken();

        // ルナルナ連携FLGを削除
        void ClearHabituationFlag();
    }
}
