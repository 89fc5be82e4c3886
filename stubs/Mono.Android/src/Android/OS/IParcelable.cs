// Stand-in for Android.OS.IParcelable (Mono.Android).
using Android.Runtime;

namespace Android.OS
{
    public interface IParcelable : IJavaObject
    {
        int DescribeContents();

        void WriteToParcel(Parcel dest, ParcelableWriteFlags flags);
    }
}
