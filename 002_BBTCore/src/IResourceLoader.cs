namespace BBTCore
{
    /// <summary>
    /// 外部リソースファイルの取得を行うインターフェース
    /// プラットフォームn毎に作成する必要がある
    /// </summary>
    public interface IResourceLoader
    {
        /// <summary>
        /// リソースからキーを加工して文字列を取得する
        /// 無い場合はnullを返す
        /// </summary>
        /// <param name="key">キー</param>
        /// <returns></returns>
        string LoadString(string key);
    }

}
