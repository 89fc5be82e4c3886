namespace BBTCore
{
    /// <summary>
    /// Same header values as ChargeStatusParam (ClientToken, PlatformKind), under the name AppCoopFacade uses.
    /// </summary>
    public class AppCoopHeaderParam : ChargeStatusParam
    {
    }
}
