/*
 * Converts daily memos between DailyMemoMaster, Comment and the ValneVik receive and send
 * payloads, copying only the date and the memo text. Each method rejects a null argument. Receive
 * payloads that carry an ErrorCode are refused with ArgumentException, so callers must handle
 * service errors before converting.
 */
namespace BBTCore
{
    /// <summary>
    /// 日常記録メモDxo
    /// </summary>
    public static class DailyMemoMasterDxo
    {
        /// <summary>
        /// 日常記録メモからコメントに変換します
        /// </summary>
        /// <param name="src">日常記録メモ</param>
        /// <returns>コメント</returns>
        /// <exception cref="ArgumentNullException">引数がNull</exception>
        public static List<Comment> ConvertToCommentBy(List<DailyMemoMaster> src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            List<Comment> result = [];

            // Gives one Comment per memo, in list order. Nothing is merged, so two memos on the
            // same date give two comments.
            foreach (var memo in src)
            {
                result.Add(new Comment
                { 
                    Day = memo.RecordDate,
                    CommentRecord = memo.Memo,
                });
            }

            return result;
        }

        /// <summary>
        /// ValneVik.ReceiveDailyMemoからDailyMemoMasterリストに変換
        /// </summary>
        /// <param name="src">ValneVik.ReceiveDailyMemo</param>
        /// <returns>DailyMemoMasterリスト</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public static List<DailyMemoMaster> Convert(ValneVikReceiveDailyMemo src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            if (src.ErrorCode != null)
            {
                throw new ArgumentException("エラーはサポートしていません。事前に弾いてください。");
            }

            List<DailyMemoMaster> result = new();

            // A null MemoDataList gives an empty list, not null.
            if (src.MemoDataList != null)
            {
                int Length = src.MemoDataList.Length;

                for (int i = 0; i < Length; i++)
                {
                    var srcdata = src.MemoDataList[i];

                    DailyMemoMaster passNote = new()
                    {
                        Memo = srcdata.Memo,
                        RecordDate = srcdata.Date,
                    };
                    result.Add(passNote);
                }
            }

            return result;
        }

        /// <summary>
        /// List<DailyMemoMaster> ValneVik.SendDailyMemo に変換します
        /// </summary>
        /// <param name="src">日常記録メモ</param>
        /// <returns>ValneVik.SendDailyMemo</returns>
        /// <exception cref="ArgumentNullException">引数がNull</exception>
        public static ValneVikSendDailyMemo Convert(List<DailyMemoMaster> src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            ValneVikSendDailyMemo result = new();

            int length = src.Count;
            // An empty input leaves MemoDataList unassigned instead of setting it to an empty
            // array.
            if (length > 0)
            {
                result.MemoDataList = new ValneVikDailyMemo[length];
                for (int i = 0; i < length; i++)
                {
                    // This resolves to the private single-memo overload, which throws
                    // ArgumentNullException for a null element.
                    result.MemoDataList[i] = Convert(src[i]);
                }
            }

            return result;
        }

        private static ValneVikDailyMemo Convert(DailyMemoMaster src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            return new ValneVikDailyMemo()
            {
                Memo = src.Memo,
                Date = src.RecordDate,
            };
        }

        /// <summary>
        /// List<Comment> List<DailyMemoMaster> に変換します
        /// </summary>
        /// <param name="src">コメントリスト</param>
        /// <returns>DailyMemoMasterリスト</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static List<DailyMemoMaster> Convert(List<Comment> src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            // Gives a new list of the same length and order, with Day and CommentRecord mapped
            // back to RecordDate and Memo.
            return src.ConvertAll(new Converter<Comment, DailyMemoMaster>(localEntity => new DailyMemoMaster()
                    {
                        RecordDate = localEntity.Day,
                        Memo = localEntity.CommentRecord,
                    }
            ));
        }

    }
}
