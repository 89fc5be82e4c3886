namespace BBTCore
{
    public class LastModifiedMasterDao : BaseDao<LastModifiedMaster>
    {
        public LastModifiedMasterDao() : base(() => BbtMasterDatabase.GetInstance())
        {
        }

        /// <summary>
        /// The table keeps a single row (key 0); null until it is first saved.
        /// </summary>
        public new LastModifiedMaster? Select()
        {
            using (var db = GetInstance())
            {
                return db.Table<LastModifiedMaster>().FirstOrDefault();
            }
        }
    }
}
