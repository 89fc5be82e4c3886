/*
 * Fetches column article lists from the network for two uses. GetColumnUpdate reduces the list to
 * the start time of its first article, and GetColumnList returns the whole ColumnListJson. Both
 * create a fresh ColumnNetworkDao on each call and store it in networkDao. Both map a failed reply
 * or any exception to Failure through TryAction.
 */
using System.Web;

namespace BBTCore
{
    public class ColumnService : BaseService
    {
        public ColumnNetworkDao networkDao;


        /// <summary>
        /// コラムの記事のアップデートをチェックする
        /// </summary>
        /// <param name="param">条件</param>
        /// <returns></returns>
        public ServiceResult GetColumnUpdate(ColumnListParam param)
        {
            ServiceResult svcResult = TryAction(() =>
            {
                // A new DAO replaces networkDao on every call, so any instance assigned from
                // outside is overwritten.
                this.networkDao = new ColumnNetworkDao();
                NetWorkResult<ColumnListJson> result = networkDao.GetList(param);
                if (result.IsFailure())
                {
                    return ServiceResult.CreateFailure(ServiceResultCode.Failure);
                }

                // The string stays empty when the reply holds no content or no columns, so the
                // caller gets Success with an empty string, not Failure.
                string updateTimeStr = string.Empty;
                // 取得した記事の1つ目の開始日時を返す
                ColumnListJson container = result.Value;
                // Each link is checked because any part of the JSON may be missing, and
                // TotalColumnCount must be above zero before the first entry is read.
                if(container != null && container.Content != null && container.Content.Columns != null && container.Content.TotalColumnCount > 0)
                {
                    // １個目の記事を取得
                    ColumnListItemJson item = container.Content.Columns[0];
                    // Only the first article's StartDatetime is returned, as raw text with no
                    // parsing.
                    updateTimeStr = item.StartDatetime;
                }
                return ServiceResult.CreateSuccess(ServiceResultCode.Success, updateTimeStr);
            }, ServiceResultCode.Failure);

            return svcResult;
        }

        /// <summary>
        /// コラムリストを取得する
        /// </summary>
        /// <param name="param">条件</param>
        /// <returns></returns>
        public ServiceResult GetColumnList(ColumnListParam param)
        {
            ServiceResult svcResult = TryAction(() =>
            {
                this.networkDao = new ColumnNetworkDao();
                NetWorkResult<ColumnListJson> result = networkDao.GetList(param);
                if (result.IsFailure())
                {
                    return ServiceResult.CreateFailure(ServiceResultCode.Failure);
                }

                // 取得した記事のリストを返す
                ColumnListJson container = result.Value;
                // The container is passed on as it is, even when its Content is null.
                return ServiceResult.CreateSuccess(ServiceResultCode.Success, container);
            }, ServiceResultCode.Failure);

            return svcResult;
        }
    }
}
