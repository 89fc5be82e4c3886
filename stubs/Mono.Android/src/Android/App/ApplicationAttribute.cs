// Stand-in for Android.App.ApplicationAttribute (Mono.Android): marks the app's Application class; the host creates it.
namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool AllowBackup { get; set; }
    }
}
