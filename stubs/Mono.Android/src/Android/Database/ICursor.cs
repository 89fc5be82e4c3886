// Stand-in for Android.Database.ICursor (Mono.Android).
using Android.Runtime;

namespace Android.Database
{
    public interface ICursor : IJavaObject
    {
        int GetInt(int columnIndex);

        int Count { get; }

        string? GetString(int columnIndex);

        bool MoveToFirst();

        bool MoveToNext();
    }
}
