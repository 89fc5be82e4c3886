// Stand-in for Android.OS.Bundle (Mono.Android): a map of keys to values.
namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object?> Values = new Dictionary<string, object?>();

        public Bundle()
        {
        }

        /// <summary>
        /// This copy constructor is internal here, whereas Mono.Android's is public.
        /// </summary>
        internal Bundle(Bundle source)
        {
            foreach (var pair in source.Values)
            {
                Values[pair.Key] = pair.Value;
            }
        }

        public void PutBoolean(string key, bool value)
        {
            Values[key] = value;
        }

        public void PutInt(string key, int value)
        {
            Values[key] = value;
        }

        public void PutString(string key, string? value)
        {
            Values[key] = value;
        }

        public bool GetBoolean(string key)
        {
            return GetBoolean(key, false);
        }

        public bool GetBoolean(string key, bool defaultValue)
        {
            return Values.TryGetValue(key, out var value) && value is bool b ? b : defaultValue;
        }

        public int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out var value) && value is int i ? i : defaultValue;
        }

        public string? GetString(string key)
        {
            return Values.TryGetValue(key, out var value) ? value as string : null;
        }

        public override string ToString()
        {
            // A null value prints as nothing after the equals sign here, whereas Java prints null.
            return "Bundle[{" + string.Join(", ", Values.Select(p => p.Key + "=" + p.Value)) + "}]";
        }
    }
}
