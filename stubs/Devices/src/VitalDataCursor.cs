// Stands in for the cursor the OMRON connect vital-data content provider answers a query with: one row a reading.
using Android.Database;

namespace Devices
{
    public class VitalDataCursor : Java.Lang.Object, ICursor
    {
        int position = -1;

        public VitalDataCursor(List<(DateTime Time, string Value, int Index)> rows)
        {
            Rows = rows;
        }

        public List<(DateTime Time, string Value, int Index)> Rows { get; }

        public int Count => Rows.Count;

        public bool MoveToNext()
        {
            return ++position < Rows.Count;
        }

        // The one text column is the reading.
        public string? GetString(int columnIndex)
        {
            return Rows[position].Value;
        }

        public bool MoveToFirst()
        {
            position = 0;
            return Rows.Count > 0;
        }

        // The one int column is the data index.
        public int GetInt(int columnIndex)
        {
            return Rows[position].Index;
        }
    }
}
