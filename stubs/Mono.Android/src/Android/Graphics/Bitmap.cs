// Stand-in for Android.Graphics.Bitmap (Mono.Android): a picture's size; no pixels are kept.
namespace Android.Graphics
{
    public sealed class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }

        /// <summary>
        /// The config is ignored here; Android allocates pixels in that format.
        /// </summary>
        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            return new Bitmap(width, height);
        }

        public sealed class Config : Java.Lang.Object
        {
            Config()
            {
            }

            public static Config Argb8888 { get; } = new Config();
        }
    }
}
