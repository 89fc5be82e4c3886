/*
 * Hands out one shared SQLite connection that creates the app's tables on open, and guards its use
 * with a static monitor. GetInstance takes the lock and still holds it when it returns
 * successfully. Only Dispose releases the lock, so each GetInstance must be paired with a Dispose
 * on the same thread. Asking for a different storeDateTimeAsTicks setting than the open instance
 * replaces the shared instance with a new connection.
 */
using System;
using System.IO;
using System.Threading;
using SQLite;

namespace BBTCore
{
    /// <summary>
    /// BBTマスタのデータベース
    /// </summary>
    public class BbtMasterDatabase : SQLiteConnection
    {
        // ロックオブジェクト
        private static object syncObject = new object();
        // シングルトンのインスタンス
        private static BbtMasterDatabase me = null;
        // ファイルパス
        private static string dbLocation;
        // 前回開いた時のTicks保存フラグ
        private static bool storeDateTimeAsTicksChangeFlg;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">用意されるデータベースの場所</param>
        /// <param name="storeDateTimeAsTicks">日付型を文字列で保存するかどうか</param>
        protected BbtMasterDatabase(string path, bool storeDateTimeAsTicks) : base(path, storeDateTimeAsTicks)
        {
            // Each mapped class gets its table created here if the file lacks it, so opening an
            // existing file keeps its rows.
            this.CreateTable<DailyMemoMaster>();
            this.CreateTable<DailyPlanMaster>();
            this.CreateTable<DailyHealthMaster>();
            this.CreateTable<ExpectedMaster>();
            this.CreateTable<LastModifiedMaster>();
            this.CreateTable<MenstruationMaster>();
            this.CreateTable<BbtMaster>();
            this.CreateTable<PastPregnancyPossibleMaster>();
            this.CreateTable<PastOvulationMaster>();
            this.CreateTable<PeriodStagePeriodMaster>();
        }

        /// <summary>
        /// シングルトンで利用するクラスのインスタンスを返す。
        /// ここで、DBファイルのパス、データベースのアプリクラス、SQLLiteライブラリクラスのパスをセットする
        /// bool storeDateTimeAsTicksの指定の違う２つのインスタンスを開くと
        /// BBTCore.BbtMasterDatabaseオブジェクトが参照している[storeDateTimeAsTicks]プロパティ値が変えられてしまい
        /// クエリに不正が出るため、顕在化するまでインスタンスを新規作成する。
        /// </summary>
        /// <returns>インスタンス</returns>
        public static BbtMasterDatabase GetInstance(bool storeDateTimeAsTicks = false)
        {
            // ロック開始
            Monitor.Enter(syncObject);

            // 2回目以降の呼びだしは、既に生成（ロード）されているインスタンスを返す
            if (me != null)
            {
                // The old instance is only dropped from the static field here; a new connection on
                // the same file then opens below with the requested setting.
                if (storeDateTimeAsTicksChangeFlg != storeDateTimeAsTicks)
                {
                    // 2つのインスタンスをteTicksの値を違えて開くと
                    // BBTCore.BbtMasterDatabaseが参照しているクラスのプロパティ値を
                    // 破壊するため、新たにインスタンスを生成する。
                    // baseクラスにするとstatic classになり顕在化しない
                    me = null;
                }
            }

            // This branch is also reached after a Dispose clears the field, so the next call
            // reopens the file.
            if (me == null)
            {
                // 生成されたデータベースのファイルパスの取得
                dbLocation = DatabaseFilePath;
                // 初回の呼びだし
                try
                {
                    me = new BbtMasterDatabase(dbLocation, storeDateTimeAsTicks);
                }
                catch
                {
                    // A failed open releases the lock, as no Dispose will follow.
                    Monitor.Exit(syncObject);
                    throw;
                }
                // 前回開いたインスタンスの時点でのフラグを保持する。
                storeDateTimeAsTicksChangeFlg = storeDateTimeAsTicks;
            }

            // On return the monitor is still held by this thread; Monitor is reentrant, so nested
            // GetInstance calls need as many Dispose calls.
            return me;
        }

        /// <summary>
        /// データベースファイルのパスを取得する
        /// - Windowsの場合：C:\Users\[ログインユーザーの名前]\BbtMasterDB.db3
        /// </summary>
        public static string DatabaseFilePath
        {
            // The path is rebuilt on every call, placing the file directly under the user profile
            // folder.
            get
            {
                // ユーザーディレクトリ直下
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

                #region Windows

                // データベースファイルのパスを生成
                return Path.Combine(folder, "BbtMasterDB.db3");

                #endregion Windows
            }
        }

        ///DBクラスの破棄
        protected override void Dispose(bool disposing)
        {
            //インテントからのトランザクション中だったら破棄しない
            if (me != null && !me.IsInTransaction)
            {
                // The connection is closed only when the shared instance has no open transaction.
                // Otherwise it stays open and only the lock is released.
                base.Dispose(disposing);

                // Clearing the field makes the next GetInstance open a fresh connection.
                me = null;
            }

            // ロック終了
            Monitor.Exit(syncObject);
        }
    }
}
