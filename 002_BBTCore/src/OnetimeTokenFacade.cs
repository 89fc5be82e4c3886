/*
 * Wraps a client token in a request parameter and returns the one-time token that the token logic
 * fetches for it.
 */
namespace BBTCore;

public class OnetimeTokenFacade
{
    public OnetimeTokenLogic onetimeTokenLogic = new OnetimeTokenLogic();

    public OnetimeTokenJson GetOnetimeToken(string clientToken)
    {
        OnetimeTokenParam onetimeTokenModel = new OnetimeTokenParam
        {
            ClientToken = clientToken,
        };
        return onetimeTokenLogic.GetOnetimeToken(onetimeTokenModel);
    }
}
