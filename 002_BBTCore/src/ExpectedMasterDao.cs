namespace BBTCore
{
    public class ExpectedMasterDao : BaseDao<ExpectedMaster>
    {
        public ExpectedMasterDao() : base(() => BbtMasterDatabase.GetInstance())
        {
        }

        /// <summary>
        /// The table keeps a single row (key 0); null until it is first saved.
        /// </summary>
        public new ExpectedMaster? Select()
        {
            using (var db = GetInstance())
            {
                return db.Table<ExpectedMaster>().FirstOrDefault();
            }
        }
    }
}
