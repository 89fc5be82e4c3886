namespace BBTCore
{
    /// <summary>
    /// Same reply as OnetimeTokenJson (same endpoint), under the name AppCoopFacade uses.
    /// </summary>
    public class AppCoopOnetimeTokenJson : OnetimeTokenJson
    {
    }
}
