namespace BBTCore
{
    public class HabituationDao : BaseDao<Habituation>
    {
        public HabituationDao() : base(() => BbtDatabase.GetInstance())
        {
        }

        /// <summary>
        /// The table keeps a single row (key 0); null until it is first saved.
        /// </summary>
        public new Habituation? Select()
        {
            using (var db = GetInstance())
            {
                return db.Table<Habituation>().FirstOrDefault();
            }
        }
    }
}
