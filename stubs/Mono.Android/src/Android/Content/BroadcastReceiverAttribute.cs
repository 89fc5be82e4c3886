// Stand-in for Android.Content.BroadcastReceiverAttribute (Mono.Android): the manifest entry of a receiver; a disabled one gets nothing.
namespace Android.Content
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; } = true;

        public bool Exported { get; set; }
    }
}
