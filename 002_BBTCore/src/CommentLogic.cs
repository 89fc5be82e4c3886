/*
 * Validates, saves, reads and deletes date-keyed comment records, passing each storage call to a
 * CommentDao. SaveOrEditWithCheck parses the date string, runs IsValidData, and only on Success
 * hands the values to SaveOrEdit. That method builds a new Comment entity and stores it through
 * InsertOrReplace. The read and delete methods forward straight to the DAO.
 */
using System;
using System.Collections.Generic;

namespace BBTCore
{
    /// <summary>
    ///   コメント情報に対しての処理を行うクラス
    /// </summary>
    public class CommentLogic
    {
        public CommentDao dao = new CommentDao();

        /// <summary>
        /// Every outcome of IsValidData and SaveOrEditWithCheck; only Success means the comment was
        /// stored.
        /// </summary>
        public enum Result
        {
            OutOfRangeComment,
            NullComment,
            InvalidDay,
            OutOfDay,
            Success
        }

        /// <summary>
        ///   コメント情報を保存or編集するメソッド<br/>
        ///   チェック付き
        /// </summary>
        /// <returns>情報を保存or編集に成功した時はResult.Success、失敗した時はそれに対応するResult</returns>
        /// <param name="inputDay">入力日付データ</param>
        /// <param name="commentString">コメント文の文字列</param>
        public virtual Result SaveOrEditWithCheck(string inputDayString, string commentString)
        {
            // A string that DateFromString turns into NullDate is reported as InvalidDay by the
            // first validation check.
            var inputDay = DateUtils.DateFromString(inputDayString);

            // On failure the check is evaluated again to return its specific Result; nothing is
            // written in that case.
            if (IsValidData(inputDay, commentString) != Result.Success)
            {
                return IsValidData(inputDay, commentString);
            }

            SaveOrEdit(inputDay, commentString);
            return Result.Success;
        }

        /// <summary>
        ///   コメント情報を保存or編集するメソッド<br/>
        ///   チェックなし
        /// </summary>
        /// <returns>常にResult.Success</returns>
        /// <param name="inputDay">入力日付データ</param>
        /// <param name="commentString">コメント文の文字列</param>
        public virtual Result SaveOrEdit(DateTime inputDay, string commentString)
        {
            var entity = new Comment();
            entity.Day = inputDay;
            entity.CommentRecord = commentString;
            // Both timestamps are set from the current time for every save, and any stored
            // record's CreatedAt is not read. The two Now calls can differ slightly.
            entity.CreatedAt = DateTime.Now;
            entity.UpdatedAt = DateTime.Now;

            dao.InsertOrReplace(entity);
            return Result.Success;
        }

        /// <summary>
        ///   入力した日付データとコメント文の文字列が正当かを判定する
        /// </summary>
        /// <returns></returns>
        /// <param name="inputDay">日付データ</param>
        /// <param name="commentString">コメント文の文字列</param>
        public Result IsValidData(DateTime inputDay, string commentString)
        {
            // The checks run in order and the first failure wins. For example, a NullDate with a
            // null comment returns InvalidDay, not NullComment.
            if (DateTime.Compare(DateUtils.NullDate, inputDay) == 0)
            {
                return Result.InvalidDay;
            }
            if (CheckUtils.IsValidDate(inputDay) == false)
            {
                return Result.OutOfDay;
            }
            // An empty string passes here; only null is rejected.
            if (commentString == null)
            {
                return Result.NullComment;
            }
            // Length counts UTF-16 characters, and a comment of exactly Const.CommentLength
            // characters is accepted.
            if (commentString.Length > Const.CommentLength)
            {
                return Result.OutOfRangeComment;
            }

            return Result.Success;
        }

        /// <summary>
        ///   全ての記録を取得するメソッド
        /// </summary>
        /// <returns>SQLのデータベースから全ての記録を配列の形式で返す</returns>
        public virtual List<Comment> Get()
        {
            return dao.Select();
        }

        /// <summary>
        ///   指定した範囲の記録を取得するメソッド
        /// </summary>
        /// <returns>SQLのデータベースから指定した範囲の記録を配列で返す</returns>
        /// <param name="fromDate">最初の日付</param>
        /// <param name="toDate">最後の日付</param>
        public virtual List<Comment> GetWithRange(DateTime fromDate, DateTime toDate)
        {
            var commentList = dao.SelectWithRange(fromDate, toDate);

            return commentList;
        }

        /// <summary>
        ///   指定した日付のコメントを取得するメソッド
        /// </summary>
        /// <returns>指定した日付のデータ</returns>
        /// <param name="day">指定する日付</param>
        public virtual Comment Get(DateTime day)
        {
            return dao.Select(day);
        }

        /// <summary>
        ///   指定した日付のコメントを削除するメソッド
        /// </summary>
        /// <param name="day">指定する日付</param>
        public virtual void Delete(DateTime day)
        {
            dao.Delete(day);
        }

        /// <summary>
        ///   無料会員が使用していたアプリから課金した時にすべてのコメントを削除するメソッド
        /// </summary>
        public void DeleteAll()
        {
            // Removes every Comment row regardless of date, unlike DeleteHalfYear.
            dao.DeleteAll<Comment>();
        }

        /// <summary>
        ///   デバイスにある半年以上前のコメントデータを削除する
        /// </summary>
        public virtual void DeleteHalfYear()
        {
            dao.DeleteHalfYear();
        }
    }
}
