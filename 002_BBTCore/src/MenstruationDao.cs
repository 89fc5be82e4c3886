using System.Collections.Generic;

namespace BBTCore
{
    public class MenstruationDao : BaseDao<Menstruation>
    {
        public MenstruationDao() : base(() => BbtDatabase.GetInstance())
        {
        }

        /// <summary>
        /// Oldest first (StartDay ascending): the past-prediction loops of GraphFacade drop the
        /// newest from the end.
        /// </summary>
        public override List<Menstruation> Select()
        {
            using (var db = GetInstance())
            {
                return db.Table<Menstruation>().OrderBy(x => x.StartDay).ToList();
            }
        }

        /// <summary>
        /// Keeps only the newest start days (Const.MenstruationMaxCycleCount) and deletes the rest.
        /// </summary>
        public int DeleteTwelveTimes()
        {
            using (var db = GetInstance())
            {
                return db.Execute("delete from \"Menstruation\" where \"StartDay\" not in (select \"StartDay\" from \"Menstruation\" order by \"StartDay\" desc limit ?)",
                    Const.MenstruationMaxCycleCount);
            }
        }
    }
}
