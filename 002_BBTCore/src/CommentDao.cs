using System;

namespace BBTCore
{
    public class CommentDao : BaseDao<Comment>
    {
        public CommentDao() : base(() => BbtDatabase.GetInstance())
        {
        }

        /// <summary>
        /// Deletes the comments of days more than six months before today.
        /// </summary>
        public int DeleteHalfYear()
        {
            var limit = DateTime.Today.AddMonths(-Const.halfAyear);
            using (var db = GetInstance())
            {
                return db.Table<Comment>().Delete(x => x.Day < limit);
            }
        }
    }
}
