/*
 * Asks OnetimeTokenService for a one-time token and returns the result cast to OnetimeTokenJson,
 * or null when the service call reports failure.
 */
namespace BBTCore
{
    public class OnetimeTokenLogic
    {
        public OnetimeTokenService service = new OnetimeTokenService();

        public virtual OnetimeTokenJson GetOnetimeToken( OnetimeTokenParam param )
        {
            var result = service.GetOnetimeToken( param );

            if ( result.IsSuccess() )
            {
                return (OnetimeTokenJson)result.Result;
            }
            return null;
        }
    }
}
