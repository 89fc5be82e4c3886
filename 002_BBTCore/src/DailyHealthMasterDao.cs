/*
 * Data access for DailyHealthMaster rows, opened on the master database through BaseDao.
 */
namespace BBTCore
{
    public class DailyHealthMasterDao : BaseDao<DailyHealthMaster>
    {
        public DailyHealthMasterDao() : base(() => BbtMasterDatabase.GetInstance())
        {
        }
    }
}
