// Stands in for the cursor the companion app's status provider answers with: one row, one int column.
using Android.Database;

namespace Devices
{
    public class StatusCursor : Java.Lang.Object, ICursor
    {
        readonly int status;
        int position = -1;

        public StatusCursor(int status)
        {
            this.status = status;
        }

        public int Count => 1;

        public bool MoveToNext()
        {
            return ++position < 1;
        }

        public bool MoveToFirst()
        {
            position = 0;
            return true;
        }

        public int GetInt(int columnIndex)
        {
            return status;
        }

        public string? GetString(int columnIndex)
        {
            return status.ToString();
        }
    }
}
