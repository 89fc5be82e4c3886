/*
 * Request data carrying a client token and a platform kind as plain strings.
 */
namespace BBTCore
{
    public class NoticeParam
    {
        public string ClientToken { get; set; }

        public string PlatformKind { get; set; }
    }
}
