/*
 * Data access for Temperature rows, opened on BbtDatabase through BaseDao.
 */
namespace BBTCore
{
    public class TemperatureDao : BaseDao<Temperature>
    {
        public TemperatureDao() : base(() => BbtDatabase.GetInstance())
        {
        }
    }
}
