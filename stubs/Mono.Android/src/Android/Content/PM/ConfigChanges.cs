// Stand-in for Android.Content.PM.ConfigChanges (Mono.Android).
namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Keyboard = 0x10,
        KeyboardHidden = 0x20,
        Orientation = 0x80,
        ScreenSize = 0x400
    }
}
