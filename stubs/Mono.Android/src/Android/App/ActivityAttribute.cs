// Stand-in for Android.App.ActivityAttribute (Mono.Android): the manifest entry of an activity; the host reads it.
using Android.Content.PM;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool AllowTaskReparenting { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }

        public bool Exported { get; set; }

        public string? Label { get; set; }

        public LaunchMode LaunchMode { get; set; }

        public bool MainLauncher { get; set; }

        public string? Name { get; set; }

        public bool NoHistory { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public string? Theme { get; set; }
    }
}
