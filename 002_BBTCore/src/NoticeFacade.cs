/*
 * Decides whether the notice page has new content. It compares the server's notice update time,
 * fetched per platform kind, with the time stored on the device. The overload without the ref
 * argument discards the server time it fetches.
 */
using System;

namespace BBTCore;

public class NoticeFacade
{
    public NoticeLogic noticeLogic = new NoticeLogic();

    /// <参数列表>
    /// 参数类型 参数名 描述
    /// 引用型 string localDateTime 端末内のお知らせ更新日時
    /// 返回值类型 bool 戻り結果
    /// </参数列表>
    /// <返回值>
    /// true:あり false:なし
    /// </返回值>
    /// <功能概要>
    /// お知らせ画面に更新コンテンツ（あり、なし）を調べる
    /// </功能概要>
    public bool IsNoticePageHasUpdatedContent(string localDateTime, string platformKind, ref string serverDateTime)
    {
        bool isNoticeHasUpdatedContent = false;
        NoticeParam noticePara = new NoticeParam()
        {
            PlatformKind = platformKind
        };
        serverDateTime = noticeLogic.GetNoticeUpdatedDateTime(noticePara);
        // No server time means no update. A server time with no local time always counts as an
        // update.
        if (string.IsNullOrEmpty(serverDateTime))
        {
            isNoticeHasUpdatedContent = false;
        }
        else if (string.IsNullOrEmpty(localDateTime))
        {
            isNoticeHasUpdatedContent = true;
        }
        else
        {
            // Both conditions must hold: the server time is later than the local time, and it
            // falls within the seven days before now. For example, a notice updated eight days ago
            // reads as not new, even though it is newer than the local time.
            if ((DateTime.Compare(DateUtils.DateFromString(serverDateTime), DateUtils.DateFromString(localDateTime)) > 0) //服务器日期比本地日期大
                && (DateTime.Compare(DateTime.Now.AddDays(-7), DateUtils.DateFromString(serverDateTime)) < 0)) //当前日期比服务器日期小，7天之内
            {
                isNoticeHasUpdatedContent = true;
            }
            else
            {
                isNoticeHasUpdatedContent = false;
            }
        }

        return isNoticeHasUpdatedContent;
    }

    public bool IsNoticePageHasUpdatedContent(string localDateTime, string platformKind)
    {
        string serverDateTime = String.Empty;
        return IsNoticePageHasUpdatedContent(localDateTime, platformKind, ref serverDateTime);
    }
}
