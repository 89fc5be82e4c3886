/*
 * Local SQLite row holding one free-text note for a date; Day serves as both the primary key and
 * the value GetDate reports, with CreatedAt and UpdatedAt stored as ordinary columns.
 */
using SQLite;
using System;

namespace BBTCore
{
    public class Comment : LocalBase
    {
        /// <summary>
        /// 一日につき、一コメントなのでPrimaryKeyに指定
        /// </summary>
        [PrimaryKey]
        public DateTime Day { get; set; }

        /// <summary>
        /// Valnevikに送る時は、550文字までしか行けない。それ以上は切り取る実装(ValnevikClientの中に実装)
        /// </summary>
        [MaxLength(400)]
        public string? CommentRecord { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }

        /// <summary>
        /// LocalBaseのGetDateを実施する
        /// </summary>
        public override DateTime GetDate() => Day;
    }
}
