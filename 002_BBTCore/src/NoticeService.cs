/*
 * Fetches the notice list through NoticeNetworkDao and reports the newest notice start date as a
 * string inside a ServiceResult. The work runs inside BaseService's TryAction. A failed fetch
 * becomes a failure result, and a successful fetch with no notices gives success with an empty
 * string.
 */
using System;

namespace BBTCore
{
    public class NoticeService : BaseService
    {
        public NoticeNetworkDao noticeNetworkDao;

        public ServiceResult GetNoticeUpdate(NoticeParam param)
        {
            ServiceResult result = TryAction(() =>
            {
                // A new DAO is created on every call and replaces the one in the public field.
                noticeNetworkDao = new NoticeNetworkDao();

                NetWorkResult<NoticeContentJson> noticeResult = noticeNetworkDao.GetList(param);
                
                // Sync通信失敗
                if (noticeResult.IsFailure())
                {
                    return ServiceResult.CreateFailure();
                }

                string lastDate = string.Empty;

                // Sync通信成功->取得データ無
                // Sync通信成功->取得データ有
                NoticeContentJson noticeContentJson = noticeResult.Value;
                if (noticeContentJson != null && noticeContentJson.NoticeList != null)
                {
                    // 最新のお知らせの日付を取得
                    foreach (NoticeListItemJson noticeContent in noticeContentJson.NoticeList)
                    {
                        // Start dates are compared as culture-sensitive text, so the newest one
                        // wins only when all dates share one fixed-width, year-first format. Any
                        // non-empty date beats the initial empty string.
                        if(noticeContent != null && noticeContent.StartDate != null && noticeContent.StartDate.CompareTo(lastDate) > 0)
                        {
                            lastDate = noticeContent.StartDate;
                        }
                    }
                }

                return ServiceResult.CreateSuccess(ServiceResultCode.Success, lastDate);
            });

            return result;
        }
    }
}
