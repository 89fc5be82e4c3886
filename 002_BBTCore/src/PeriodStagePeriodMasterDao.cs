using System.Collections.Generic;

namespace BBTCore
{
    public class PeriodStagePeriodMasterDao : BaseDao<PeriodStagePeriodMaster>
    {
        public PeriodStagePeriodMasterDao() : base(() => BbtMasterDatabase.GetInstance())
        {
        }

        /// <summary>
        /// In stage order (by Start): the graph pairs each stage with the one that follows it.
        /// </summary>
        public override List<PeriodStagePeriodMaster> Select()
        {
            using (var db = GetInstance())
            {
                return db.Table<PeriodStagePeriodMaster>().OrderBy(x => x.Start).ToList();
            }
        }
    }
}
