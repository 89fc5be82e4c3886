// Stand-in for Android.Views.IMenu (Mono.Android).
using Android.Runtime;

namespace Android.Views
{
    public interface IMenu : IJavaObject
    {
        IMenuItem? FindItem(int id);
    }
}
