using SQLite;

namespace BBTCore
{
    /// <summary>
    /// インフォメーション
    /// </summary>
    public class Information
    {
        /// <summary>
        /// 強制プライマリーキー
        /// 何の意味もないがモデルレコードが増えないとSQLiteクエリがうまくいかないので必要
        /// </summary>
        [PrimaryKey]
        public int InformationId { get; set; }
    }
}
