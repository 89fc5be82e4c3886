using System;
using System.IO;

namespace BBTCore
{
    /// <summary>
    /// Backs up the phone's own database under the previous version name when the app was updated
    /// without going through the database upgrade screen.
    /// </summary>
    public class DataBaseFixDao
    {
        public void backupLocalDB(string previousVersionName, bool isLocalOnlyUser, Action? onFinished)
        {
            if (isLocalOnlyUser && File.Exists(BbtDatabase.DatabaseFilePath))
            {
                using (var db = BbtDatabase.GetInstance())
                {
                    File.Copy(BbtDatabase.DatabaseFilePath, BbtDatabase.DatabaseFilePath + "." + previousVersionName + ".bak", true);
                }
            }
            onFinished?.Invoke();
        }
    }
}
