/*
 * Calls the charge status service and returns its result as ChargeStatusJson on success, or null
 * otherwise.
 */
namespace BBTCore
{
	/// <summary>
	///   課金状態Dtoを取得
	/// </summary>
	public class ChargeStatusLogic
	{
		public ChargeStatusService service = new ChargeStatusService();

		/// <summary>
		///   課金状態確認APIから課金状態情報取得
		/// </summary>
		/// <returns>成功する場合は、取得したStateの値。失敗した場合はnull。</returns>
		public virtual ChargeStatusJson GetChargeStatus(ChargeStatusParam param)
		{
			var result = service.GetChargeStatus(param);
			if (result.IsSuccess())
			{
				// On success the result object is assumed to be a ChargeStatusJson; a different
				// type would make this cast throw.
				return (ChargeStatusJson)result.Result;
			}
			else
			{
				return null;
			}
		}
	}
}
