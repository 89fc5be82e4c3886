/*
 * Shortens comment text to Const.CommentLength UTF-16 units without splitting a text element such
 * as a surrogate pair.
 */
using System;
using System.Globalization;

namespace BBTCore
{
    /// <summary>
    /// 指定した文字列をトリム処理する共通クラス。
    /// Comment機能のデータを指定した範囲で切る
    /// </summary>
    public static class StringTrimmer
    {

        /// <summary>
        /// 文字列が200文字を超える場合、超える文字列を削除する。
        /// </summary>
        /// <param name="comment"></param>
        /// <returns></returns>
        public static string TrimCommentIfNeed(string comment)
        {
            // nullか空白以外の文字列が入力されていない場合
            if (string.IsNullOrWhiteSpace(comment))
            {
                return String.Empty;
            }

            TextElementEnumerator enumerator = StringInfo.GetTextElementEnumerator(comment);
            String temp = "";

            while (enumerator.MoveNext())
            {
                // Stops at the first element that would pass the limit: 199 characters followed by
                // a two-unit emoji give 199, not 201.
                if (temp.Length + enumerator.GetTextElement().Length > Const.CommentLength)
                {
                    break;
                }
                temp += enumerator.GetTextElement();
            }
            return temp;
        }
    }
}
