// Stand-in for Android.Graphics.PorterDuff (Mono.Android).
namespace Android.Graphics
{
    public class PorterDuff : Java.Lang.Object
    {
        public sealed class Mode : Java.Lang.Object
        {
            Mode()
            {
            }

            /// <summary>
            /// The only mode here; Android's PorterDuff.Mode has many more.
            /// </summary>
            public static Mode Clear { get; } = new Mode();
        }
    }
}
