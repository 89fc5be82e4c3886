/*
 * Meant for a using block: construct it to begin a transaction, do the work, and call Commit.
 * Dispose then calls Rollback and disposes the database either way.
 */
using System;

namespace BBTCore
{
    public class TransactionMasterScope : IDisposable
    {
        private BbtMasterDatabase db = BbtMasterDatabase.GetInstance(false);

        public TransactionMasterScope()
        {
            db.BeginTransaction();
        }

        public void Commit()
        {
            db.Commit();
        }

        public void Dispose()
        {
            db.Rollback();
            db.Dispose();
        }
    }
}
