/*
 * Base class for services that wrap a unit of work so that it hands back a ServiceResult instead
 * of throwing. Subclasses pass their work as a lambda to TryAction and may call
 * ThrowIfCancellationRequested inside that lambda. A cancellation raised there comes out as the
 * cancel result code, and any other exception comes out as the code the caller chose.
 */
using System;
using System.Threading;

namespace BBTCore
{
    /// <summary>
    /// Serviceスーパークラス
    /// </summary>
    public class BaseService
    {
        /// <summary>
        /// 進捗通知デリゲート
        /// </summary>
        /// <param name="result">処理結果</param>
        /// <param name="progress">進捗</param>
        public delegate void ProgressNotice(ServiceResult result, float progress = 0.0f);

        /// <summary>
        /// TryCatchで処理を囲む
        /// </summary>
        /// <param name="action">処理内容</param>
        /// <param name="defaultCode">失敗時の結果コード</param>
        /// <returns>サービス結果</returns>
        protected ServiceResult TryAction(Func<ServiceResult> action, ServiceResultCode defaultCode = ServiceResultCode.Failure)
        {
            // OperationCanceledException is caught before the general Exception clause, so
            // cancellation gets its own code and does not fall into defaultCode.
            try
            {
                return action();
            }
            catch (OperationCanceledException)
            {
                return ServiceResult.CreateFailure(ServiceResultCode.FailureCancelOperation);
            }
            catch (Exception)
            {
                // 失敗した時に出すサービス結果コードは外から指定する
                return ServiceResult.Create(defaultCode);
            }
        }

        /// <summary>
        /// 処理を中断する
        /// </summary>
        /// <param name="cancelToken">処理中断のトークン</param>
        protected void ThrowIfCancellationRequested(CancellationToken? cancelToken)
        {
            // A null token means the caller offered no cancellation, so the check is skipped and
            // the work continues.
            if (cancelToken != null)
            {
                cancelToken.Value.ThrowIfCancellationRequested();
            }
        }
    }
}
