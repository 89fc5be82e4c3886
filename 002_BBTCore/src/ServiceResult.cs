
namespace BBTCore
{
    /// <summary>
    /// Immutable outcome of a service call. Errors is never null, so callers can read it without a
    /// check.
    /// </summary>
    public class ServiceResult
    {
        public ServiceResultCode ResultCode { get; private set; }
        public ErrorContainer Errors { get; private set; }
        public object Result{ get; private set; }

        /// <summary>
        /// プライベートコンストラクタ
        /// </summary>
        /// <param name="code"></param>
        private ServiceResult(ServiceResultCode code, object result = null, ErrorContainer errors = null)
        {
            ResultCode = code;
            Result = result;
            Errors = errors != null ? errors : new ErrorContainer();
        }

        /// <summary>
        /// 成功を表すResultを返します。
        /// </summary>
        /// <param name="code"></param>
        /// <param name="result"></param>
        /// <param name="errors"></param>
        /// <returns></returns>
        public static ServiceResult CreateSuccess(ServiceResultCode code = ServiceResultCode.Success, object result = null, ErrorContainer errors = null)
        {
            // The code decides success, not the factory: CreateSuccess with any code other than
            // Success reports IsFailure.
            return new ServiceResult(code, result, errors);
        }
        
        /// <summary>
        /// 失敗を表すResultを返します。
        /// </summary>
        /// <param name="code"></param>
        /// <param name="result"></param>
        /// <param name="errors"></param>
        /// <returns></returns>
        public static ServiceResult CreateFailure(ServiceResultCode code = ServiceResultCode.Failure, object result = null, ErrorContainer errors = null)
        {
            // Likewise, CreateFailure given ServiceResultCode.Success reports success.
            return new ServiceResult(code, result, errors);
        }

        /// <summary>
        /// 引数の値でResultを返します
        /// </summary>
        /// <param name="code"></param>
        /// <param name="result"></param>
        /// <param name="errors"></param>
        /// <returns></returns>
        public static ServiceResult Create(ServiceResultCode code, object result = null, ErrorContainer errors = null)
        {
            return new ServiceResult(code, result, errors);
        }

        /// <summary>
        /// Successフラグがtrueかどうか返します。
        /// </summary>
        /// <returns></returns>
        public bool IsSuccess()
        {
            // Only Success counts. FailureValidation, FailureCancelOperation and every other code
            // report as failure.
            return ResultCode == ServiceResultCode.Success;
        }

        /// <summary>
        /// Successフラグがfalseかどうか返します。
        /// </summary>
        /// <returns></returns>
        public bool IsFailure()
        {
            return !IsSuccess();
        }

        /// <summary>
        /// ResultCodeがFailureValidationかどうか返します。
        /// </summary>
        /// <returns></returns>
        public bool IsFailureValidation()
        {
            return ResultCode == ServiceResultCode.FailureValidation;
        }

        /// <summary>
        /// ResultCodeがCancelかどうか返します。
        /// </summary>
        /// <returns></returns>
        public bool IsFailureCancelOperation()
        {
            return ResultCode == ServiceResultCode.FailureCancelOperation;
        }

        /// <summary>
        /// Resultの型をキャストして渡す
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetResult<T>()
        {
            // A wrong T throws InvalidCastException. A null Result with a value-type T throws
            // NullReferenceException; a reference-type T gets null.
            return (T)Result;
        }
    }
}
