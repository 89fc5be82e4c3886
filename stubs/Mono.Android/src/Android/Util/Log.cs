// Stand-in for Android.Util.Log (Mono.Android): log lines go to standard error, as logcat is not the screen.
namespace Android.Util
{
    public static class Log
    {
        public static int Info(string tag, string msg)
        {
            return Write("I", tag, msg);
        }

        public static int Error(string tag, string msg)
        {
            return Write("E", tag, msg);
        }

        static int Write(string level, string tag, string msg)
        {
            Console.Error.WriteLine(level + "/" + tag + ": " + msg);
            return msg.Length;
        }
    }
}
