// Stand-in for Android.Content.ContentResolver (Mono.Android): queries go to the content providers other apps put on the host.
using Android.Database;
using Android.Host;
using Android.OS;

namespace Android.Content
{
    public class ContentResolver : Java.Lang.Object
    {
        internal ContentResolver()
        {
        }

        public ICursor? Query(Android.Net.Uri uri, string[]? projection, string? selection, string[]? selectionArgs, string? sortOrder)
        {
            return Query(uri, projection, selection, selectionArgs, sortOrder, null);
        }

        public ICursor? Query(Android.Net.Uri uri, string[]? projection, string? selection, string[]? selectionArgs, string? sortOrder, CancellationSignal? cancellationSignal)
        {
            // Only the uri reaches the provider here; Android also passes it the projection,
            // selection, arguments and sort order.
            return AndroidHost.Current.Providers.TryGetValue(uri.Authority ?? "", out var provider) ? provider(uri) : null;
        }
    }
}
