using System;

namespace BBTCore
{
    public class MenstruationMasterDao : BaseDao<MenstruationMaster>
    {
        public MenstruationMasterDao() : base(() => BbtMasterDatabase.GetInstance())
        {
        }

        /// <summary>
        /// The period whose Start..End holds the day; a period without an end (End is NullDate)
        /// holds only its start day, as the graph draws it.
        /// </summary>
        public MenstruationMaster? SelectPeriod(DateTime day)
        {
            using (var db = GetInstance())
            {
                return db.Table<MenstruationMaster>().Where(x => x.Start == day || (x.Start <= day && x.End >= day))
                    .OrderByDescending(x => x.Start).FirstOrDefault();
            }
        }

        /// <summary>
        /// The latest period that started before the day.
        /// </summary>
        public MenstruationMaster? SelectPrevious(DateTime day)
        {
            using (var db = GetInstance())
            {
                return db.Table<MenstruationMaster>().Where(x => x.Start < day).OrderByDescending(x => x.Start).FirstOrDefault();
            }
        }
    }
}
