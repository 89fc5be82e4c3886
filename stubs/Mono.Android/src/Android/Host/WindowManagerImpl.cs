// Stands in for Android's WindowManagerImpl: the display the host plays.
using Android.Views;

namespace Android.Host
{
    internal sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }
}
