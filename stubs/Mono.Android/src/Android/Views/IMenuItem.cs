// Stand-in for Android.Views.IMenuItem (Mono.Android).
using Android.Runtime;

namespace Android.Views
{
    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }

        IMenuItem SetVisible(bool visible);
    }
}
