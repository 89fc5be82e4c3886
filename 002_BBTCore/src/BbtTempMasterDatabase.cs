/*
 * Process-wide SQLite connection to a file in the user profile folder, holding the
 * MenstruationTempMaster and MenstruationDataRepair tables. GetInstance takes a static lock and
 * returns the shared connection, rebuilding it when the requested storeDateTimeAsTicks differs
 * from the last one. After a successful GetInstance the lock stays held and is released by
 * Dispose. Callers must therefore get the instance and dispose it on the same thread, one use at a
 * time.
 */
using System;
using System.IO;
using System.Threading;

namespace BBTCore
{
    /// <summary>
    /// SqliteのデータベースData
    /// </summary>
    public class BbtTempMasterDatabase : SQLite.SQLiteConnection
    {
        /// <summary>
        /// The shared connection; it is null before first use and after a Dispose that closed it.
        /// </summary>
        static BbtTempMasterDatabase me = null;
        static object syncObject = new object();
        static string dbLocation;
        /// <summary>
        /// The storeDateTimeAsTicks value the current instance was built with, used to tell when
        /// GetInstance must build a new one.
        /// </summary>
        static bool storeDateTimeAsTicksChangeFlg = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path"></param>
        protected BbtTempMasterDatabase(string path, bool storeDateTimeAsTicks) : base(path, storeDateTimeAsTicks)
        {
            //ここでテーブルのプロパティをもとにテーブルを作成し、作成済み　は作成されない
            this.CreateTable<MenstruationTempMaster>();
            this.CreateTable<MenstruationDataRepair>();
        }

        /// <summary>
        /// インスタンスを取得
        /// </summary>
        /// <returns></returns>
        public static BbtTempMasterDatabase GetInstance(bool storeDateTimeAsTicks = false)
        {
            // On the success path there is no matching Exit here, because the lock is released in
            // Dispose, so other threads block at this line until the holder disposes. Monitor is
            // re-entrant, so the same thread may call again, but each call then needs its own
            // Dispose.
            Monitor.Enter(syncObject);

            try
            {
                //storeDateTimeAsTicksが前回と異なる場合は作り直す
                if (me != null && storeDateTimeAsTicksChangeFlg != storeDateTimeAsTicks)
                {
                    me = null;
                }
                if (me == null)
                {
                    dbLocation = DatabaseFilePath;
                    me = new BbtTempMasterDatabase(dbLocation, storeDateTimeAsTicks);
                    storeDateTimeAsTicksChangeFlg = storeDateTimeAsTicks;
                }
            }
            catch
            {
                // When construction fails, the lock is released here, since no instance reaches
                // the caller to be disposed.
                Monitor.Exit(syncObject);
                throw;
            }

            return me;
        }


        /// <summary>
        /// データベースのパス取得
        /// </summary>
        public static string DatabaseFilePath
        {
            get
            {
                var sqliteFilename = "BbtTempMasterDB.db3"; //データベースの名前

                // The file sits directly in the user profile folder, as
                // <profile>/BbtTempMasterDB.db3.
                var appDataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                return Path.Combine(appDataDirectory, sqliteFilename);
            }
        }


        /// <summary>
        /// 解放
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // トランザクション中でない場合のみ破棄できる
            if (me != null && !me.IsInTransaction)
            {
                base.Dispose(disposing);
                // Clearing me makes the next GetInstance open a fresh connection, which recreates
                // the tables if they are missing.
                me = null;
            }
            // Exit runs whether or not the connection was closed, pairing with the Enter left open
            // by GetInstance; if a transaction is still open, the same connection is returned next
            // time.
            Monitor.Exit(syncObject);
        }
    }
}
