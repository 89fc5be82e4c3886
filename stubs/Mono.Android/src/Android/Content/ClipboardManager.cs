// Stand-in for Android.Content.ClipboardManager (Mono.Android): the device clipboard.
namespace Android.Content
{
    public class ClipboardManager : Java.Lang.Object
    {
        internal ClipboardManager()
        {
        }

        public ClipData? PrimaryClip { get; set; }
    }
}
