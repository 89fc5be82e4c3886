// Stand-in for Android.Content.Res.Resources (Mono.Android): ids come from the app's Resource class, values and XML from the resource files embedded in the app assembly.
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        readonly Assembly app;
        readonly Dictionary<string, Dictionary<int, string>> names = new Dictionary<string, Dictionary<int, string>>();
        readonly Dictionary<string, Dictionary<string, int>> ids = new Dictionary<string, Dictionary<string, int>>();
        readonly Dictionary<string, string> files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, XElement> values = new Dictionary<string, XElement>();
        int nextId = 0x7f7f0000;

        internal Resources(Assembly app)
        {
            this.app = app;
            var resource = app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
            foreach (var kind in resource?.GetNestedTypes() ?? Type.EmptyTypes)
            {
                string type = TypeOf(kind.Name);
                foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    Add(type, field.Name, (int)field.GetValue(null)!);
                }
            }
            // Folders without a qualifier sort first, so TryAdd keeps the default file for each
            // name, e.g. drawable/icon rather than drawable-hdpi/icon; Android instead picks the
            // folder that best matches the device configuration.
            foreach (var name in app.GetManifestResourceNames().Where(n => n.StartsWith("Resources/", StringComparison.Ordinal)).OrderBy(n => n.Split('/')[1].Contains('-')))
            {
                var parts = name.Split('/');
                if (parts.Length != 3)
                {
                    continue;
                }
                string folder = parts[1].Split('-')[0];
                string file = System.IO.Path.GetFileNameWithoutExtension(parts[2]);
                files.TryAdd(folder + "/" + file, name);
                // Only the plain values folder is read, so strings and other values in qualified
                // folders such as values-de are never used here, unlike Android, which picks them
                // by locale and configuration.
                if (parts[1] == "values" && name.EndsWith(".xml", StringComparison.Ordinal))
                {
                    foreach (var item in Load(name).Root!.Elements())
                    {
                        string itemType = item.Name.LocalName switch
                        {
                            "string-array" or "integer-array" => "array",
                            "item" => (string?)item.Attribute("type") ?? "item",
                            _ => item.Name.LocalName
                        };
                        values[itemType + "/" + (string?)item.Attribute("name")] = item;
                    }
                }
            }
            // The display metrics are fixed at density 3 and 1080 x 1920 pixels in this stub;
            // Android reports the device's real display.
            DisplayMetrics = new DisplayMetrics { Density = 3f, WidthPixels = 1080, HeightPixels = 1920 };
        }

        public virtual DisplayMetrics DisplayMetrics { get; }

        public virtual string GetString(int id)
        {
            return Text(Entry("string", id)) ?? "";
        }

        internal string GetString(int id, object?[] formatArgs)
        {
            return Format(GetString(id), formatArgs);
        }

        public virtual Color GetColor(int id)
        {
            // Only colors from values files are found here; a color state list file under
            // res/color throws NotFoundException, where Android returns its default color.
            return Color.ParseColor(Resolve(Entry("color", id).Value.Trim(), "color"));
        }

        public virtual Drawable? GetDrawable(int id)
        {
            return DrawableOf(Name("drawable", id) ?? Name("mipmap", id) ?? throw new NotFoundException(id));
        }

        public virtual string[] GetStringArray(int id)
        {
            return Entry("array", id).Elements("item").Select(e => Text(e) ?? "").ToArray();
        }

        public virtual int GetIdentifier(string name, string defType, string defPackage)
        {
            // The defPackage argument is ignored in this stub; Android looks the name up in that
            // package.
            int slash = name.IndexOf('/');
            if (slash >= 0)
            {
                defType = name.Substring(name.IndexOf(':') + 1, slash - name.IndexOf(':') - 1);
                name = name.Substring(slash + 1);
            }
            return Id(defType, name);
        }

        // The name of a resource id of one kind ("layout", "id", "string", …), or null.
        internal string? Name(string type, int id)
        {
            return names.TryGetValue(type, out var map) && map.TryGetValue(id, out var name) ? name : null;
        }

        internal int Id(string type, string name)
        {
            return ids.TryGetValue(type, out var map) && map.TryGetValue(name, out var id) ? id : 0;
        }

        // The id of "@+id/name" or "@id/name"; an id the Resource class lacks gets a new number.
        internal int ViewId(string reference)
        {
            string name = reference.Substring(reference.IndexOf('/') + 1);
            if (reference.StartsWith("@android:", StringComparison.Ordinal))
            {
                var field = typeof(Android.Resource.Id).GetField(char.ToUpperInvariant(name[0]) + name.Substring(1));
                return field == null ? 0 : (int)field.GetValue(null)!;
            }
            int id = Id("id", name);
            if (id == 0)
            {
                id = nextId++;
                Add("id", name, id);
            }
            return id;
        }

        // The resource XML file of a layout, menu, xml or drawable, or null.
        internal XDocument? Xml(string type, string name)
        {
            return files.TryGetValue(type + "/" + name, out var file) && file.EndsWith(".xml", StringComparison.Ordinal) ? Load(file) : null;
        }

        internal XDocument Xml(string type, int id)
        {
            return Xml(type, Name(type, id) ?? throw new NotFoundException(id)) ?? throw new NotFoundException(id);
        }

        // The text an attribute value stands for: "@string/x" is looked up, other text is kept.
        internal string? Resolve(string? value, string type = "string")
        {
            if (value == null || !value.StartsWith("@", StringComparison.Ordinal) || value.StartsWith("@android:", StringComparison.Ordinal))
            {
                return value;
            }
            int slash = value.IndexOf('/');
            string refType = value.Substring(1, slash - 1).TrimStart('+');
            string name = value.Substring(slash + 1);
            if (!values.TryGetValue(refType + "/" + name, out var entry))
            {
                return value;
            }
            return refType == "string" ? Text(entry) : Resolve(entry.Value.Trim(), type);
        }

        // Whether a theme (or a style it inherits from) sets an item true, e.g. android:windowIsTranslucent.
        internal bool StyleFlag(string? style, string item)
        {
            return StyleItem(style, item) == "true";
        }

        // The value a theme (or a style it inherits from) gives an item. The platform's themes are not in the app: of those, the
        // NoActionBar and NoTitleBar ones are known to set android:windowNoTitle true.
        internal string? StyleItem(string? style, string item)
        {
            for (int depth = 0; style != null && depth < 10; depth++)
            {
                string name = style.Substring(style.IndexOf('/') + 1);
                if (!values.TryGetValue("style/" + name, out var entry))
                {
                    return item == "android:windowNoTitle" && Regex.IsMatch(name, @"\.No(ActionBar|TitleBar)\b") ? "true" : null;
                }
                var flag = entry.Elements("item").FirstOrDefault(e => (string?)e.Attribute("name") == item);
                if (flag != null)
                {
                    return flag.Value.Trim();
                }
                style = (string?)entry.Attribute("parent") ?? (name.Contains('.') ? name.Substring(0, name.LastIndexOf('.')) : null);
            }
            return null;
        }

        internal Drawable DrawableOf(string name)
        {
            var xml = Xml("drawable", name);
            if (xml?.Root?.Name.LocalName == "animation-list")
            {
                return new AnimationDrawable { Name = name };
            }
            // The app's pictures are stood in for by 1dp transparent shapes: those read as pictures.
            if (xml != null && xml.Root?.Name.LocalName != "shape")
            {
                return new ColorDrawable(Color.Transparent) { Name = name };
            }
            var size = ImageSize(name);
            // The bitmap only carries a size and holds no pixels, unlike Android, which decodes
            // the image file.
            return new BitmapDrawable(new Bitmap(size.Width, size.Height)) { Name = name };
        }

        XElement Entry(string type, int id)
        {
            string name = Name(type, id) ?? throw new NotFoundException(id);
            return values.TryGetValue(type + "/" + name, out var entry) ? entry : throw new NotFoundException(id);
        }

        void Add(string type, string name, int id)
        {
            if (!names.TryGetValue(type, out var byId))
            {
                names[type] = byId = new Dictionary<int, string>();
                ids[type] = new Dictionary<string, int>();
            }
            byId.TryAdd(id, name);
            ids[type][name] = id;
        }

        XDocument Load(string manifestName)
        {
            using var stream = app.GetManifestResourceStream(manifestName)!;
            return XDocument.Load(stream);
        }

        // The size a PNG or JPEG drawable file gives in its header; 48 x 48 when the app ships no image file.
        (int Width, int Height) ImageSize(string name)
        {
            foreach (var folder in new[] { "drawable", "mipmap" })
            {
                if (files.TryGetValue(folder + "/" + name, out var file) && file.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
                {
                    using var stream = app.GetManifestResourceStream(file)!;
                    var header = new byte[24];
                    stream.ReadExactly(header);
                    return ((header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19], (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23]);
                }
            }
            return (48, 48);
        }

        // A string value as aapt compiles it: quoted text keeps its spaces, other runs of space become one, and backslash escapes are read.
        static string? Text(XElement? entry)
        {
            if (entry == null)
            {
                return null;
            }
            string raw = entry.Value;
            raw = raw.Length > 1 && raw.StartsWith("\"", StringComparison.Ordinal) && raw.EndsWith("\"", StringComparison.Ordinal) ? raw.Substring(1, raw.Length - 2) : Regex.Replace(raw, @"\s+", " ").Trim();
            var text = new StringBuilder();
            for (int i = 0; i < raw.Length; i++)
            {
                if (raw[i] != '\\' || i + 1 == raw.Length)
                {
                    text.Append(raw[i]);
                    continue;
                }
                char next = raw[++i];
                if (next == 'u' && i + 4 < raw.Length)
                {
                    text.Append((char)int.Parse(raw.Substring(i + 1, 4), NumberStyles.HexNumber));
                    i += 4;
                    continue;
                }
                text.Append(next switch
                {
                    'n' => '\n',
                    't' => '\t',
                    _ => next
                });
            }
            return text.ToString();
        }

        // Java's String.format for the forms resource strings use: %s, %d, %f with an optional position, flags, width and precision.
        static string Format(string format, object?[] args)
        {
            int next = 0;
            return Regex.Replace(format, @"%(?:(\d+)\$)?([-0,+ ]*)(\d+)?(?:\.(\d+))?([sSdfx%n])", m =>
            {
                char conversion = m.Groups[5].Value[0];
                if (conversion == '%')
                {
                    return "%";
                }
                if (conversion == 'n')
                {
                    return "\n";
                }
                int index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
                object? arg = index < args.Length ? args[index] : null;
                if (arg is Java.Lang.Object boxed && boxed.Value != null)
                {
                    arg = boxed.Value;
                }
                string flags = m.Groups[2].Value;
                string text = conversion switch
                {
                    'd' => Convert.ToInt64(arg).ToString(flags.Contains(',') ? "N0" : "D", CultureInfo.InvariantCulture),
                    'x' => Convert.ToInt64(arg).ToString("x", CultureInfo.InvariantCulture),
                    'f' => Convert.ToDouble(arg).ToString("F" + (m.Groups[4].Success ? m.Groups[4].Value : "6"), CultureInfo.InvariantCulture),
                    'S' => (arg?.ToString() ?? "null").ToUpperInvariant(),
                    _ => arg?.ToString() ?? "null"
                };
                int width = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0;
                return flags.Contains('-') ? text.PadRight(width) : text.PadLeft(width, flags.Contains('0') ? '0' : ' ');
            });
        }

        static string TypeOf(string nestedClass)
        {
            return nestedClass switch
            {
                "Animation" => "anim",
                "Attribute" => "attr",
                "Boolean" => "bool",
                "Dimension" => "dimen",
                _ => nestedClass.ToLowerInvariant()
            };
        }

        public class NotFoundException : Java.Lang.Exception
        {
            public NotFoundException(int id) : base("Resource ID #0x" + id.ToString("x"))
            {
            }
        }
    }
}
