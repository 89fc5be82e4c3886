// Stand-in for Android.Net.Uri (Mono.Android): an unchecked URI split into its parts, as Uri.parse does.
namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        public abstract string? Scheme { get; }

        public abstract string? Host { get; }

        public abstract string? Query { get; }

        /// <summary>
        /// Authority is internal here, whereas Android's Uri exposes it publicly.
        /// </summary>
        internal abstract string? Authority { get; }

        public static Uri Parse(string uriString)
        {
            return new StringUri(uriString);
        }

        sealed class StringUri : Uri
        {
            readonly string text;

            internal StringUri(string text)
            {
                this.text = text;
                string rest = text;
                int hash = rest.IndexOf('#');
                if (hash >= 0)
                {
                    rest = rest.Substring(0, hash);
                }
                int colon = rest.IndexOf(':');
                int first = rest.IndexOfAny(new[] { '/', '?', '#' });
                if (colon > 0 && (first < 0 || colon < first))
                {
                    Scheme = rest.Substring(0, colon);
                    rest = rest.Substring(colon + 1);
                }
                int question = rest.IndexOf('?');
                if (question >= 0)
                {
                    // The query is kept as written, whereas Android's Query decodes percent
                    // escapes.
                    Query = rest.Substring(question + 1);
                    rest = rest.Substring(0, question);
                }
                if (rest.StartsWith("//", StringComparison.Ordinal))
                {
                    int slash = rest.IndexOf('/', 2);
                    Authority = slash < 0 ? rest.Substring(2) : rest.Substring(2, slash - 2);
                    string host = Authority.Substring(Authority.LastIndexOf('@') + 1);
                    int port = host.LastIndexOf(':');
                    Host = port >= 0 && !host.EndsWith("]") ? host.Substring(0, port) : host;
                }
            }

            public override string? Scheme { get; }

            public override string? Host { get; }

            public override string? Query { get; }

            internal override string? Authority { get; }

            public override string ToString()
            {
                return text;
            }
        }
    }
}
