// Stand-in for Android.OS.Build (Mono.Android): the device the host plays, an Android 14 phone.
namespace Android.OS
{
    public class Build : Java.Lang.Object
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;

            public static string Release => "14";
        }

        public static class VersionCodes
        {
            public const BuildVersionCodes P = BuildVersionCodes.P;
        }
    }
}
