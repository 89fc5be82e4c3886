/*
 * SQLite row holding one last-updated time per data category, plus its own creation and update
 * times. SetDate picks the column to change from the runtime type of the object passed in, and
 * parses the new value from text.
 */
using System;
using SQLite;

namespace BBTCore
{
    /// <summary>
    /// 最終更新日マスタ
    /// </summary>
    public class LastModifiedMaster
    {
        /// <summary>
        /// ID
        /// ユニークキー
        /// </summary>
        [PrimaryKey]
        public int LastModifiedId { get; set; }

        /// <summary>
        /// 最終更新日：月経
        /// </summary>
        public DateTime Menstruation { get; set; }

        /// <summary>
        /// 最終更新日：基礎体温
        /// </summary>
        public DateTime Bbt { get; set; }

        /// <summary>
        /// 最終更新日：今日の予定
        /// </summary>
        public DateTime DailyPlan { get; set; }

        /// <summary>
        /// 最終更新日：今日のメモ
        /// </summary>
        public DateTime DailyMemo { get; set; }

        /// <summary>
        /// 最終更新日：今日のヘルスチェック
        /// </summary>
        public DateTime DailyHealth { get; set; }

        /// <summary>
        /// 最終更新日：今日のできごと
        /// </summary>
        public DateTime DailyEvent { get; set; }

        /// <summary>
        /// 最終更新日：月経予定関連の算出項目
        /// </summary>
        public DateTime Expected { get; set; }

        /// <summary>
        /// 作成日
        /// </summary>
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// 更新日
        /// </summary>
        public DateTime UpdatedAt { get; set; }

        /// <summary>
        /// 指定されたマスタの登録日を更新する。
        /// </summary>
        /// <param name="table">指定するマスタのインスタンス</param>
        ///  <param name="dateString">変更後の日時</param>
        ///  <returns>変更の成否</returns>
        public bool SetDate(object table, string dateString)
        {
            // The result stays true unless parsing fails; other exceptions are not caught and
            // reach the caller.
            bool ret = true;
            try
            {
                // Each branch tests a distinct class, so their order does not change which column
                // gets set.
                if (table is BbtMaster)
                {
                    // DateTime.Parse uses the current culture; a null string throws
                    // ArgumentNullException, which is not caught here.
                    Bbt = DateTime.Parse(dateString);
                }
                else if (table is MenstruationMaster)
                {
                    Menstruation = DateTime.Parse(dateString);
                }
                else if (table is DailyPlanMaster)
                {
                    DailyPlan = DateTime.Parse(dateString);
                }
                else if (table is DailyMemoMaster)
                {
                    DailyMemo = DateTime.Parse(dateString);
                }
                else if (table is DailyEventMaster)
                {
                    DailyEvent = DateTime.Parse(dateString);
                }
                else if (table is ExpectedMaster)
                {
                    Expected = DateTime.Parse(dateString);
                }
                else
                {
                    // Any other type, and a null table, end up here; this exception propagates,
                    // since only FormatException is caught.
                    throw new System.NotSupportedException("指定されたインスタンスorクラスはサポートされていません");
                }
            }
            catch (FormatException fe)
            {
                // On bad text the column keeps its old value and the method returns false.
                Console.WriteLine(fe.ToString());
                ret = false;
            }
            // True means exactly one column was set from the parsed text.
            return ret;
        }
    }
}
