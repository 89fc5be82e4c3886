/*
 * Keeps one shared SQLite connection to a file in the user profile folder, creating each of the
 * six record tables if missing whenever a new connection opens. GetInstance takes a process-wide
 * monitor and keeps holding it after a successful return. Only Dispose releases it, so each caller
 * must dispose the returned instance on the same thread. Other threads block until then.
 */
using System;
using System.IO;
using SQLite;

namespace BBTCore
{
    public class BbtDatabase : SQLiteConnection
    {
        protected static BbtDatabase? me = null;
        
        protected static string dbLocation = string.Empty;
        static object syncObject = new object();
        static bool storeDateTimeAsTicksChangeFlg = false;

        protected BbtDatabase(string path, bool storeDateTimeAsTicks) : base(path, storeDateTimeAsTicks)

        {
            // データベースない場合、自動的にテーブルを作成してくれる
            CreateTable<Temperature>();
            CreateTable<Menstruation>();
            CreateTable<Comment>();
            CreateTable<Condition>();
            CreateTable<Information>();
            CreateTable<Habituation>();
        }

        public static BbtDatabase GetInstance(bool storeDateTimeAsTicks = false)
        {
            // シングルトン処理
            System.Threading.Monitor.Enter(syncObject);
            // A request with a different storeDateTimeAsTicks setting drops the cached instance,
            // so a connection with the new setting is opened.
            if (me != null && storeDateTimeAsTicksChangeFlg != storeDateTimeAsTicks)
            {
                me = null;
            }
            if (me == null)
            {
                dbLocation = DatabaseFilePath;
                try
                {
                    me = new BbtDatabase(dbLocation, storeDateTimeAsTicks);
                }
                catch
                {
                    // A failed open releases the lock, as no Dispose will follow.
                    System.Threading.Monitor.Exit(syncObject);
                    throw;
                }
                storeDateTimeAsTicksChangeFlg = storeDateTimeAsTicks;
            }
            return me;
        }

        public static string DatabaseFilePath
        {
            get
            {
                var directory = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                return Path.Combine(directory, "BbtDB.db3"); // ここは自由に決められるよう
            }
        }

        /// <summary>
        /// Closes and clears the shared instance only when no transaction is open; the monitor is
        /// exited either way.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // 同時進行中のトランザクションがない場合解放する
            if (me != null && !me.IsInTransaction) {
                base.Dispose(disposing);
                me = null;
            }

            // 左記を戻す(排他制御のため)
            System.Threading.Monitor.Exit(syncObject);
        }
    }
}
