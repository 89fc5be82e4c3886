// Stand-in for Android.Views.KeyEvent (Mono.Android): a key press the host makes.
namespace Android.Views
{
    public class KeyEvent : Java.Lang.Object
    {
        internal KeyEvent(Keycode keyCode)
        {
            KeyCode = keyCode;
        }

        public Keycode KeyCode { get; }
    }
}
