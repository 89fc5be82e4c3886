// Stand-in for Android.Text.ISpanned (Mono.Android).
namespace Android.Text
{
    public interface ISpanned : Java.Lang.ICharSequence
    {
    }
}
