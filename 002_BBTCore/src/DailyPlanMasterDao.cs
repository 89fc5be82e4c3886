/*
 * Data access for DailyPlanMaster rows, opened on the master database through BaseDao.
 */
namespace BBTCore
{
    public class DailyPlanMasterDao : BaseDao<DailyPlanMaster>
    {
        public DailyPlanMasterDao() : base(() => BbtMasterDatabase.GetInstance())
        {
        }
    }
}
