/*
 * Table access for BbtMaster rows, opened on the master database instead of the main one.
 */
namespace BBTCore
{
    public class BbtMasterDao : BaseDao<BbtMaster>
    {
        public BbtMasterDao() : base(() => BbtMasterDatabase.GetInstance())
        {
        }
    }
}
