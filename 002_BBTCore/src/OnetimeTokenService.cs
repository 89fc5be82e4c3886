
/*
 * Requests a one-time token through OnetimeTokenNetworkDao inside BaseService's TryAction and
 * wraps the outcome in a ServiceResult.
 */
namespace BBTCore
{
    public class OnetimeTokenService : BaseService
    {
        /// <summary>
        /// The DAO is created along with the service. The field is public, so it can be replaced
        /// before GetOnetimeToken is called.
        /// </summary>
        public OnetimeTokenNetworkDao onetimeTokenNetworkDao = new OnetimeTokenNetworkDao();

        /// <summary>
        /// ワンタイムトークンの取得を行います。
        /// </summary>
        /// <param name="param"></param>
        /// <returns>
        /// StatusCode.SuccessならOnetimeTokenJsonを返す
        /// </returns>
        public virtual ServiceResult GetOnetimeToken(OnetimeTokenParam param)
        {
            ServiceResult result = TryAction(() =>
            {
                NetWorkResult<OnetimeTokenJson> wkResult = onetimeTokenNetworkDao.GetOnetimeToken(param);
                if (wkResult.IsFailure())
                {
                    return ServiceResult.CreateFailure();
                }

                OnetimeTokenJson onetimeTokenJson = wkResult.Value;

                // The token JSON object becomes the result, and callers read it back with
                // GetResult<OnetimeTokenJson>().
                return ServiceResult.CreateSuccess(ServiceResultCode.Success, onetimeTokenJson);
            });

            return result;
        }
    }
}
