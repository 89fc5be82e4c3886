using System.Collections.Generic;

namespace BBTCore
{
    public class PastPregnancyPossibleMasterDao : BaseDao<PastPregnancyPossibleMaster>
    {
        public PastPregnancyPossibleMasterDao() : base(() => BbtMasterDatabase.GetInstance())
        {
        }

        /// <summary>
        /// Oldest first: the graph scans the days in this order for runs of high possibility.
        /// </summary>
        public override List<PastPregnancyPossibleMaster> Select()
        {
            using (var db = GetInstance())
            {
                return db.Table<PastPregnancyPossibleMaster>().OrderBy(x => x.Date).ToList();
            }
        }
    }
}
