// Stand-in for Android.Media.RingtoneManager (Mono.Android): the device's built-in sounds of the asked type, one cursor row each (id, title).
using Android.App;
using Android.Database;

namespace Android.Media
{
    public class RingtoneManager : Java.Lang.Object
    {
        public const int TitleColumnIndex = 1;

        static readonly Dictionary<RingtoneType, string[]> Sounds = new Dictionary<RingtoneType, string[]>
        {
            [RingtoneType.Ringtone] = new[] { "Ring" },
            [RingtoneType.Notification] = new[] { "Chime" },
            [RingtoneType.Alarm] = new[] { "Bell", "Birds", "Morning" }
        };

        List<string> titles = new List<string>();

        public RingtoneManager(Activity activity)
        {
            SetType(RingtoneType.All);
        }

        public virtual void SetType(RingtoneType type)
        {
            titles = Sounds.Where(p => type.HasFlag(p.Key)).SelectMany(p => p.Value).ToList();
        }

        public virtual ICursor Cursor => new TitleCursor(titles);

        public virtual Android.Net.Uri? GetRingtoneUri(int position)
        {
            // The URI here is only the position plus one under internal audio media, whatever type
            // was set, whereas Android gives the URI of that row's own sound.
            return Android.Net.Uri.Parse("content://media/internal/audio/media/" + (position + 1));
        }

        sealed class TitleCursor : Java.Lang.Object, ICursor
        {
            readonly List<string> rows;
            int position = -1;

            public TitleCursor(List<string> rows)
            {
                this.rows = rows;
            }

            public int Count => rows.Count;

            public string? GetString(int columnIndex) => columnIndex == TitleColumnIndex ? rows[position] : (position + 1).ToString();

            public int GetInt(int columnIndex) => position + 1;

            public bool MoveToFirst() => (position = 0) < rows.Count;

            public bool MoveToNext() => ++position < rows.Count;
        }
    }
}
