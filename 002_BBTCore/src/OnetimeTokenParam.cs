/*
 * Request data carrying only a client token string.
 */
namespace BBTCore
{
    public class OnetimeTokenParam
    {
        public string ClientToken { get; set; }
    }
}
