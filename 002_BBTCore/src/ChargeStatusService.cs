/*
 * Fetches the charge status over the network through ChargeStatusNetworkDao and wraps it in a
 * ServiceResult. A good reply gives Success carrying the ChargeStatusJson; a failed reply or any
 * exception gives Failure.
 */
namespace BBTCore
{
    public class ChargeStatusService : BaseService
    {
        /// <summary>
        /// A public field, so the DAO can be replaced before calls are made.
        /// </summary>
        public ChargeStatusNetworkDao chargeStatusNetworkDao = new ChargeStatusNetworkDao();

        #region ChargeStatus

        /// <summary>
        /// 課金状態を取得する
        /// </summary>
        /// <param name="param">条件</param>
        /// <returns></returns>
        public virtual ServiceResult GetChargeStatus(ChargeStatusParam param)
        {
            ServiceResult svcResult = TryAction(() =>
            {
                NetWorkResult<ChargeStatusJson> result = chargeStatusNetworkDao.GetChargeStatus(param);
                // A failed network result yields Failure with no payload, and exceptions thrown by
                // the DAO also become Failure through TryAction.
                if (result.IsFailure())
                {
                    return ServiceResult.CreateFailure(ServiceResultCode.Failure);
                }
                ChargeStatusJson json = result.Value;
                return ServiceResult.CreateSuccess(ServiceResultCode.Success, json);
            }, ServiceResultCode.Failure);

            return svcResult;
        }
        #endregion
    }
}
