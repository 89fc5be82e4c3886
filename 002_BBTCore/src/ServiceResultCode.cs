/*
 * Result codes of a service call. Declaration order fixes their integer values, with Success as 0.
 */
namespace BBTCore
{
    /// <summary>
    /// Serviceの結果コード
    /// </summary>
    public enum ServiceResultCode
    {
        Success,
        Failure,
        FailureValidation,
        FailureCancelOperation
    }
}
