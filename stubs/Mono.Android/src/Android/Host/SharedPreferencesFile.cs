// Stands in for Android's SharedPreferencesImpl: one preferences file, kept as shared_prefs/NAME.xml in the data folder in Android's own format.
using System.Globalization;
using System.Xml.Linq;
using Android.Content;

namespace Android.Host
{
    internal sealed class SharedPreferencesFile : Java.Lang.Object, ISharedPreferences
    {
        readonly string path;
        readonly Dictionary<string, object?> values = new Dictionary<string, object?>();
        // The run that opened the file; an earlier run's threads no longer write it.
        readonly AndroidHost host = AndroidHost.Current;

        // Held while a file is written and while a new run takes over, so that no earlier run writes once the new one exists.
        internal static readonly object Writing = new object();

        internal SharedPreferencesFile(string path)
        {
            this.path = path;
            if (!File.Exists(path))
            {
                return;
            }
            // A set element is read here as the joined text of its items, where Android reads it
            // as a set of strings.
            foreach (var element in XDocument.Load(path).Root!.Elements())
            {
                string key = (string)element.Attribute("name")!;
                string? value = (string?)element.Attribute("value");
                values[key] = element.Name.LocalName switch
                {
                    "boolean" => bool.Parse(value!),
                    "int" => int.Parse(value!, CultureInfo.InvariantCulture),
                    "long" => long.Parse(value!, CultureInfo.InvariantCulture),
                    "float" => float.Parse(value!, CultureInfo.InvariantCulture),
                    _ => element.Value
                };
            }
        }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        public bool GetBoolean(string key, bool defValue)
        {
            return Get(key, defValue);
        }

        public int GetInt(string key, int defValue)
        {
            return Get(key, defValue);
        }

        public long GetLong(string key, long defValue)
        {
            return Get(key, defValue);
        }

        public string? GetString(string key, string? defValue)
        {
            return Get(key, defValue);
        }

        // A value stored as another type fails as it does on Android (a ClassCastException there).
        T Get<T>(string key, T defValue)
        {
            lock (values)
            {
                return values.TryGetValue(key, out var value) ? (T)value! : defValue;
            }
        }

        bool Commit(Dictionary<string, object?> changes, bool clear)
        {
            lock (values)
            {
                if (clear)
                {
                    values.Clear();
                }
                foreach (var change in changes)
                {
                    if (change.Value == null)
                    {
                        values.Remove(change.Key);
                    }
                    else
                    {
                        values[change.Key] = change.Value;
                    }
                }
                // When another run has become current, this commit changes only the in-memory map
                // and still returns true, whereas Android's commit reports whether the write to
                // disk succeeded.
                lock (Writing)
                {
                    if (AndroidHost.Current != host)
                    {
                        return true;
                    }
                    // Written beside the file and then moved over it, so that a quit at any moment leaves the old map or the new one.
                    Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path)!);
                    // An I/O error while writing throws out of Commit here, whereas Android's
                    // commit catches it and returns false.
                    using (var writer = new StreamWriter(path + ".new", false, new System.Text.UTF8Encoding(false)))
                    {
                        new XDocument(new XElement("map", values.Select(Element))).Save(writer);
                    }
                    File.Move(path + ".new", path, true);
                }
            }
            return true;
        }

        static XElement Element(KeyValuePair<string, object?> pair)
        {
            return pair.Value switch
            {
                bool b => new XElement("boolean", new XAttribute("name", pair.Key), new XAttribute("value", b ? "true" : "false")),
                int i => new XElement("int", new XAttribute("name", pair.Key), new XAttribute("value", i.ToString(CultureInfo.InvariantCulture))),
                long l => new XElement("long", new XAttribute("name", pair.Key), new XAttribute("value", l.ToString(CultureInfo.InvariantCulture))),
                float f => new XElement("float", new XAttribute("name", pair.Key), new XAttribute("value", f.ToString(CultureInfo.InvariantCulture))),
                _ => new XElement("string", new XAttribute("name", pair.Key), pair.Value)
            };
        }

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferencesFile file;
            readonly Dictionary<string, object?> changes = new Dictionary<string, object?>();
            bool clear;

            internal Editor(SharedPreferencesFile file)
            {
                this.file = file;
            }

            public ISharedPreferencesEditor Clear()
            {
                clear = true;
                return this;
            }

            public bool Commit()
            {
                return file.Commit(changes, clear);
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value)
            {
                changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutInt(string key, int value)
            {
                changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutLong(string key, long value)
            {
                changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutString(string key, string? value)
            {
                changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor Remove(string key)
            {
                changes[key] = null;
                return this;
            }
        }
    }
}
