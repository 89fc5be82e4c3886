// Stands in for a request as the app's servers receive it: method, URL parts, headers and body, read by the stand-in proxy.
namespace BBT.Server
{
    public sealed class StandInRequest
    {
        public string Method { get; init; }
        public Uri Url { get; init; }
        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string Body { get; init; }

        public string Header(string name)
        {
            return Headers.TryGetValue(name, out var value) ? value : null;
        }

        public string Query(string name)
        {
            foreach (var pair in Url.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split('=', 2);
                if (string.Equals(Uri.UnescapeDataString(parts[0]), name, StringComparison.OrdinalIgnoreCase))
                {
                    return parts.Length > 1 ? Uri.UnescapeDataString(parts[1].Replace('+', ' ')) : "";
                }
            }
            return null;
        }
    }
}
