/*
 * Data access for PastOvulationMaster rows, opened on the master database through BaseDao.
 */
namespace BBTCore
{
    public class PastOvulationMasterDao : BaseDao<PastOvulationMaster>
    {
        public PastOvulationMasterDao() : base(() => BbtMasterDatabase.GetInstance())
        {
        }
    }
}
