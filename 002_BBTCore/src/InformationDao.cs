/*
 * Data access for Information rows, opened on BbtDatabase rather than the master database.
 */
namespace BBTCore
{
    public class InformationDao : BaseDao<Information>
    {
        public InformationDao() : base(() => BbtDatabase.GetInstance())
        {
        }
    }
}
