namespace BBTCore
{
    /// <summary>
    /// Passes each call on to the injected IValneVikInfoDao without adding any logic of its own.
    /// </summary>
    public class ValneVikInfoLogic
    {
        private readonly IValneVikInfoDao dao;

        /// <summary>
        /// The dao is not null-checked here; a null dao fails on first use.
        /// </summary>
        public ValneVikInfoLogic(IValneVikInfoDao dao)
        {
            this.dao = dao;
        }

        /// <summary>
        /// ValneVikとの接続に成功したかどうか
        /// </summary>
        public virtual void SaveConnectionResultToValneVik(bool isSuccess)
        {
            dao.SaveConnectionResultToValneVik(isSuccess);
        }

        /// <summary>
        /// クライアントIDの取得
        /// </summary>
        public virtual string GetClientId()
        {
            return dao.GetClientId();
        }

        /// <summary>
        /// クライアントTokenの保存
        /// </summary>
        public virtual void SaveClientToken(string clientToken)
        {
            dao.SaveClientToken(clientToken);
        }
        
        /// <summary>
        /// クライアントTokenの取得
        /// </summary>
        public virtual string GetClientToken()
        {
            return dao.GetClientToken();
        }

        /// <summary>
        /// クライアントTokenの削除
        /// </summary>
        public virtual void DeleteClientToken()
        {
            dao.DeleteClientToken();
        }

        /// <summary>
        /// 月経情報の手入力時は慣らし運転中のvalneVikフラグを消す
        /// </summary>
        public virtual void ResetAppSettingByMenstruationUpdated()
        {
            ClearHabituationFlag();
        }
        
        /// <summary>
        /// 慣らし運転フラグを消す
        /// </summary>
        public virtual void ClearHabituationFlag()
        {
            dao.ClearHabituationFlag();
        }
    }
}
