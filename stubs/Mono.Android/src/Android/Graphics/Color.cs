// Stand-in for Android.Graphics.Color (Mono.Android): an ARGB colour.
using System.Globalization;

namespace Android.Graphics
{
    public readonly struct Color
    {
        readonly int argb;

        public Color(int r, int g, int b, int a)
        {
            argb = (a << 24) | ((r & 0xff) << 16) | ((g & 0xff) << 8) | (b & 0xff);
        }

        Color(int argb)
        {
            this.argb = argb;
        }

        public static Color Transparent => new Color(0);

        public static Color Argb(int alpha, int red, int green, int blue)
        {
            return new Color(red, green, blue, alpha);
        }

        public static Color ParseColor(string colorString)
        {
            if (colorString.StartsWith("#", StringComparison.Ordinal))
            {
                string hex = colorString.Substring(1);
                // Three- and four-digit forms are expanded here, which Android's parseColor
                // rejects as unknown colors.
                if (hex.Length == 3 || hex.Length == 4)
                {
                    hex = string.Concat(hex.Select(c => new string(c, 2)));
                }
                uint value = uint.Parse(hex, NumberStyles.HexNumber);
                return new Color((int)(hex.Length == 6 ? value | 0xff000000 : value));
            }
            // Fewer names are known here than in Android's parseColor, so names such as cyan or
            // yellow throw.
            return colorString.Substring(colorString.LastIndexOf('/') + 1).ToLowerInvariant() switch
            {
                "black" => new Color(unchecked((int)0xff000000)),
                "white" => new Color(-1),
                "red" => new Color(unchecked((int)0xffff0000)),
                "green" => new Color(unchecked((int)0xff00ff00)),
                "blue" => new Color(unchecked((int)0xff0000ff)),
                "gray" or "grey" => new Color(unchecked((int)0xff888888)),
                "transparent" => Transparent,
                _ => throw new ArgumentException("Unknown color")
            };
        }

        public override string ToString()
        {
            return "#" + argb.ToString("x8");
        }
    }
}
