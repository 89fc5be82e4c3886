// Stand-in for Android.App.IntentFilterAttribute (Mono.Android): the intents an activity answers; the host matches VIEW intents against it.
namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }

        public string[]? Categories { get; set; }

        public string? DataHost { get; set; }

        public string? DataScheme { get; set; }
    }
}
