namespace BBT.Droid
{
    /// <summary>
    /// Lunaリンクの初期化フローのタイプ
    /// </summary>
    public enum ValneVikInitFlowType
    {
        /// <summary>
        /// なし
        /// </summary>
        None = 0,

        /// <summary>
        /// Luna20 初&更 ログイン
        /// </summary>
        NewAndUpdatLogineUser = 1,

        /// <summary>
        /// Luna20 初&更 会員登録
        /// </summary>
        NewAndUpdatRegistereUser = 2,

        /// <summary>
        /// Lunaリンク設定
        /// </summary>
        Setting = 3
    }
}
