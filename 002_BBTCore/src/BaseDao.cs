using System;
using System.Collections.Generic;
using SQLite;

namespace BBTCore
{
    /// <summary>
    /// Shared table access for the DAOs. Every method takes the database with GetInstance and
    /// disposes it, so the calls join an open TransactionScope / TransactionMasterScope.
    /// </summary>
    public class BaseDao<T> where T : class, new()
    {
        private readonly Func<SQLiteConnection> getInstance;

        protected BaseDao(Func<SQLiteConnection> getInstance)
        {
            this.getInstance = getInstance;
        }

        protected SQLiteConnection GetInstance()
        {
            return getInstance();
        }

        public virtual List<T> Select()
        {
            using (var db = GetInstance())
            {
                return db.Table<T>().ToList();
            }
        }

        /// <summary>
        /// The row whose primary key equals the given value, or null.
        /// </summary>
        public T? Select(object primaryKey)
        {
            using (var db = GetInstance())
            {
                return db.Find<T>(primaryKey);
            }
        }

        /// <summary>
        /// Rows whose primary key lies between the two dates, both ends included.
        /// </summary>
        public List<T> SelectWithRange(DateTime fromDate, DateTime toDate)
        {
            using (var db = GetInstance())
            {
                var map = db.GetMapping<T>();
                return db.Query<T>("select * from \"" + map.TableName + "\" where \"" + map.PK.Name + "\" between ? and ?", fromDate, toDate);
            }
        }

        public int InsertOrReplace(T entity)
        {
            using (var db = GetInstance())
            {
                return db.InsertOrReplace(entity);
            }
        }

        /// <summary>
        /// All rows in one (nested) transaction; a failure throws SQLiteException.
        /// </summary>
        public int InsertOrReplaceAll(List<T> list)
        {
            using (var db = GetInstance())
            {
                return db.InsertAll(list, "OR REPLACE");
            }
        }

        public int Delete(object primaryKey)
        {
            using (var db = GetInstance())
            {
                return db.Delete<T>(primaryKey);
            }
        }

        /// <summary>
        /// Clears the whole table.
        /// </summary>
        public int Delete()
        {
            return DeleteAll<T>();
        }

        public int DeleteAll<TEntity>()
        {
            using (var db = GetInstance())
            {
                return db.DeleteAll<TEntity>();
            }
        }
    }
}
