/*
 * Reply body of the one-time token request, holding the issued token.
 */
namespace BBTCore
{
    /// <summary>
    /// ワンタイムトークン発行APIの応答
    /// </summary>
    public class OnetimeTokenJson
    {
        public string OnetimeToken { get; set; }
    }
}
