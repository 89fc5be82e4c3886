/*
 * Fetches the notice update value from NoticeService and returns its string result, or an empty
 * string when the service call reports failure.
 */
namespace BBTCore
{
    public class NoticeLogic
    {
        public NoticeService service = new NoticeService();
        public virtual string GetNoticeUpdatedDateTime(NoticeParam param)
        {
            var checkResult = service.GetNoticeUpdate(param);
            if (checkResult.IsSuccess())
            {
                return (string)checkResult.Result;
            }

            return string.Empty;
        }
    }
}
