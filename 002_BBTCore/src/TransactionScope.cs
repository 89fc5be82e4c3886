/*
 * A transaction opens on construction. If Commit is not called before disposal, Dispose rolls it
 * back and then disposes the connection.
 */
using System;

namespace BBTCore
{
    public class TransactionScope : IDisposable
    {
        private BbtDatabase db = BbtDatabase.GetInstance(false);

        public TransactionScope()
        {
            db.BeginTransaction();
        }

        public void Commit()
        {
            db.Commit();
        }

        public void Dispose()
        {
            // Rollback runs on every disposal, so Commit has to come first if the work is to be
            // kept.
            db.Rollback();
            db.Dispose();
        }
    }
}
