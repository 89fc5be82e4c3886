/*
 * Data access for DailyMemoMaster rows, opened on the master database through BaseDao.
 */
namespace BBTCore
{
    public class DailyMemoMasterDao : BaseDao<DailyMemoMaster>
    {
        public DailyMemoMasterDao() : base(() => BbtMasterDatabase.GetInstance())
        {
        }
    }
}
