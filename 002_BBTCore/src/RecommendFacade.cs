/*
 * Assembles recommended column lists from paged column requests. GetPickUpColumn must run first:
 * it builds the top list from recent pick-ups, random older columns and PR entries, and fills the
 * instance lists that later calls consume. GetPickUpListWithPageNum then pages through what
 * remains in allColumn, mixing in PR items. columnIds holds the ids already placed at the top, so
 * GetAllNewColumn leaves them out of allColumn. The remaining methods each make one request or
 * return fixed lists.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BBTCore;

public class RecommendFacade
{
    /// <summary>
    /// Page numbers above this limit get an empty list from GetPickUpListWithPageNum.
    /// </summary>
    private int MaxPickUpPageNum = Const.MaxPickUpPageNumber;
    public RecommendLogic recommendLogic = new RecommendLogic();
    /// <summary>
    /// Ids of the recent pick-ups placed at the top. It is only ever added to, so ids from earlier
    /// calls also stay excluded from allColumn.
    /// </summary>
    private List<int> columnIds = new List<int>();
    /// <summary>
    /// Pool of further columns. GetPickUpColumn removes its random picks from it, and the paging
    /// method reads what remains.
    /// </summary>
    public List<ColumnListItemJson> allColumn = new List<ColumnListItemJson>();
    /// <summary>
    /// Queue of PR items, consumed from the front. Each placement removes the item, so a PR column
    /// is shown once.
    /// </summary>
    public List<ColumnListItemJson> prColumn = new List<ColumnListItemJson>();

    /// <summary>
    /// Returns the recent new pick-ups, possibly one PR item, up to five random further columns and
    /// then one more PR item. totalCount receives the pick-up total reported by the first request.
    /// isFailure is true only when both the pick-up request and the PR request failed.
    /// </summary>
    public List<ColumnListItemJson> GetPickUpColumn(int stage, ref bool isFailure, ref string updateTime,
        ref int totalCount)
    {
        List<ColumnListItemJson> columnList = new List<ColumnListItemJson>();
        ColumnListParam param = new ColumnListParam
        {
            PageNum = 1,
            PageCount = 5,
            CategoryId = ColumnUtils.StageToCategoryIdForPickUp(stage),
            TagName = ColumnUtils.StageToTagNameForPickUp(stage)
        };
        bool isPickUpFail = false;
        bool isPrFail = false;
        string localDate = string.Empty;
        List<ColumnListItemJson> pickUpColumnList = recommendLogic.GetColumn(param, ref isPickUpFail, ref totalCount);
        // With an empty first page, updateTime ends up empty.
        if (pickUpColumnList.Count > 0)
        {
            localDate = pickUpColumnList[0].StartDatetime;
        }

        ColumnListParam param2 = new ColumnListParam
        {
            PageNum = 1,
            PageCount = Const.MaxColumnInPage,
            TagName = ColumnUtils.StageToTagNameForPR(stage)
        };
        int prTotalCount = 0;
        List<ColumnListItemJson> prList = recommendLogic.GetColumn(param2, ref isPrFail, ref prTotalCount);
        for (int i = 0; i < prList.Count; i++)
        {
            prList[i].PRFlag = 1;
            // The position appended is 1-based, so the first PR item gets
            // ColumnUtils.GetUrlParam(stage, 1).
            prList[i].ReferenceUrl = prList[i].ReferenceUrl + ColumnUtils.GetUrlParam(stage, i + 1);
            prColumn.Add(prList[i]);
        }

        for (int i = 0; i < pickUpColumnList.Count; i++)
        {
            // Only columns started within the last 14 days, counted from today, go to the top.
            // Older ones on this page are not recorded in columnIds, so they can still enter
            // allColumn.
            if (DateUtils.DateFromString(pickUpColumnList[i].StartDatetime) >= DateTime.Today.AddDays(-14))
            {
                pickUpColumnList[i].NewFlag = true;
                columnList.Add(pickUpColumnList[i]);
                columnIds.Add(pickUpColumnList[i].ColumnId);
            }

            // Five items are requested, so this is reached when all of them are new. One PR item
            // then follows them.
            if (columnList.Count == 5)
            {
                if (prColumn.Count < 1) break;
                columnList.Add(prColumn[0]);
                prColumn.RemoveAt(0);
                break;
            }
        }

        // With 65 or more pick-ups, four distinct random pages are fetched instead of every page.
        // For example, with a page size of 20, a total of 100 gives maxPageNum 5, and four of
        // pages 1 to 5 are fetched.
        if (totalCount >= 65)
        {
            int maxPageNum = (int)Math.Ceiling(totalCount / (float)Const.MaxColumnInPage);
            var rNum = new Random();
            List<int> randomList = new List<int>();
            while (randomList.Count < 4)
            {
                // Next(maxPageNum) yields 0 to maxPageNum - 1, so adding one gives page numbers
                // from 1 to maxPageNum.
                var next = rNum.Next(maxPageNum) + 1;
                if (!randomList.Contains(next))
                {
                    randomList.Add(next);
                }
            }

            GetAllNewColumn(stage, randomList, ref isPickUpFail);
            // Sorted newest first by StartDatetime. The other branch does not sort, so its order
            // follows the order in which the page tasks took the lock.
            allColumn.Sort((x, y) => DateUtils.DateFromString(y.StartDatetime)
                .CompareTo(DateUtils.DateFromString(x.StartDatetime)));
        }
        else
        {
            // Below 65, every page from 1 upward is fetched. A total of 0 gives no pages and adds
            // nothing to allColumn.
            int maxPageNum = (int)Math.Ceiling(totalCount / (float)Const.MaxColumnInPage);
            List<int> listAll = new List<int>();
            for (int i = 1; i <= maxPageNum; i++)
            {
                listAll.Add(i);
            }

            GetAllNewColumn(stage, listAll, ref isPickUpFail);
        }

        //compare 5 secletions from all Columns 
        int colCount = allColumn.Count;
        List<ColumnListItemJson> allNewColumnList = new List<ColumnListItemJson>();
        // Five entries are drawn at random and removed from allColumn, so they do not reappear
        // when paging. With five or fewer entries, all of them are taken and the pool is emptied.
        if (colCount > 5)
        {
            for (int i = 0; i < 5; i++)
            {
                Random colummIndex = new Random();
                int columnIndex = colummIndex.Next(colCount);
                ColumnListItemJson col = new ColumnListItemJson();
                col = allColumn[columnIndex];
                allNewColumnList.Add(col);
                allColumn.RemoveAt(columnIndex);
                colCount = allColumn.Count;
            }
        }
        else
        {
            allNewColumnList.AddRange(allColumn);
            allColumn.Clear();
        }

        // The drawn entries are shown newest first, after the recent pick-ups.
        allNewColumnList.Sort((x, y) => DateUtils.DateFromString(y.StartDatetime)
            .CompareTo(DateUtils.DateFromString(x.StartDatetime)));
        columnList.AddRange(allNewColumnList);
        if (prColumn.Count >= 1)
        {
            columnList.Add(prColumn[0]);
            prColumn.RemoveAt(0);
        }

        // Success on either side counts as success. A failed page fetch inside GetAllNewColumn
        // also marks the pick-up side as failed.
        if (isPickUpFail && isPrFail)
        {
            isFailure = true;
        }
        else
        {
            isFailure = false;
        }

        updateTime = localDate;
        return columnList;
    }

    /// <summary>
    /// Fetches each given page in its own task and merges the results under a lock. It then adds to
    /// allColumn only the columns whose id is not in columnIds. If any task throws, pickupFail is
    /// set, and the results from the tasks that finished are still added.
    /// </summary>
    private void GetAllNewColumn(int stage, List<int> pageNoList, ref bool pickupFail)
    {
        var tasks = new System.Collections.Concurrent.ConcurrentBag<Task>();
        List<ColumnListItemJson> NewColumn = new List<ColumnListItemJson>();
        CancellationTokenSource cts = new CancellationTokenSource();
        object lockObj = new object();
        foreach (int pageNo in pageNoList)
        {
            tasks.Add((Task.Factory.StartNew(() =>
            {
                ColumnListParam param = new ColumnListParam()
                {
                    PageNum = pageNo,
                    PageCount = Const.MaxColumnInPage,
                    CategoryId = ColumnUtils.StageToCategoryIdForPickUp(stage),
                    TagName = ColumnUtils.StageToTagNameForPickUp(stage)
                };
                int TotalCount = 0;
                bool isPickUpFail = false;
                List<ColumnListItemJson> Column = new List<ColumnListItemJson>();
                Column = recommendLogic.GetColumn(param, ref isPickUpFail, ref TotalCount);
                // List is not thread-safe, so the concurrent AddRange calls from the page tasks
                // are serialised here.
                lock (lockObj)
                {
                    NewColumn.AddRange(Column);
                }
            }, cts.Token)));
        }

        try
        {
            // WaitAll returns or throws only after every task has finished, so no task is still
            // writing NewColumn when the merge loop runs.
            Task.WaitAll(tasks.ToArray());
        }
        catch (AggregateException ex)
        {
            Console.WriteLine("AggregateException {0}", ex.Message);
            pickupFail = true;
        }

        foreach (ColumnListItemJson nc in NewColumn)
        {
            if (!columnIds.Contains(nc.ColumnId))
            {
                allColumn.Add(nc);
            }
        }
    }

    /// <summary>
    /// Each page holds up to 18 columns from allColumn, with a PR item inserted after the 9th and
    /// after the 18th while prColumn has any left. For example, page 2 of 30 columns starts at
    /// index 18 and returns 12 columns plus one PR item after the 9th. totalCount is the pool size
    /// and excludes PR items.
    /// </summary>
    public List<ColumnListItemJson> GetPickUpListWithPageNum(int pageNum, ref bool isFailure, ref int totalCount)
    {
        List<ColumnListItemJson> columnList = new List<ColumnListItemJson>();
        if (pageNum > MaxPickUpPageNum)
        {
            return columnList;
        }

        totalCount = allColumn.Count;
        int startIndex = (pageNum - 1) * 18;

        if (allColumn.Count <= startIndex)
        {
            return columnList;
        }

        int count = allColumn.Count - startIndex < 18 ? allColumn.Count - startIndex : 18;
        List<ColumnListItemJson> idList = allColumn.GetRange(startIndex, count);

        for (int i = 0; i < idList.Count; i++)
        {
            columnList.Add(idList[i]);

            if (i == 8 && prColumn.Count >= 1)
            {
                columnList.Add(prColumn[0]);
                prColumn.RemoveAt(0);
            }

            if (i == 17 && prColumn.Count >= 1)
            {
                columnList.Add(prColumn[0]);
                prColumn.RemoveAt(0);
            }
        }

        return columnList;
    }

    /// <summary>
    /// Reports an update when the newest pick-up start time, fetched with a one-item request, is
    /// later than localDate. A missing server time means no update, and a missing localDate means
    /// an update. Unlike the notice check, there is no seven-day limit.
    /// </summary>
    public bool IsPickUpColumHaveUpdated(string localDate, int stage)
    {
        bool isPickupUpdated = false;
        ColumnListParam param = new ColumnListParam
        {
            PageNum = 1,
            PageCount = 1,
            CategoryId = ColumnUtils.StageToCategoryIdForPickUp(stage),
            TagName = ColumnUtils.StageToTagNameForPickUp(stage),
        };

        string updateTime = recommendLogic.GetColumnStartDateTime(param);
        if (string.IsNullOrEmpty(updateTime))
        {
            isPickupUpdated = false;
        }
        else if (string.IsNullOrEmpty(localDate))
        {
            isPickupUpdated = true;
        }
        else if ((DateTime.Compare(DateUtils.DateFromString(updateTime), DateUtils.DateFromString(localDate)) > 0))
        {
            isPickupUpdated = true;
        }
        else
        {
            isPickupUpdated = false;
        }

        return isPickupUpdated;
    }

    public void GetCategotyColumn(string categoryId, string tagName, int pageNum, int stage,
        ref List<ColumnListItemJson> columnList, ref int totalCount, ref bool isFailure)
    {
        ColumnListParam param = new ColumnListParam
        {
            PageNum = pageNum,
            PageCount = Const.MaxColumnInPage,
            CategoryId = categoryId,
            TagName = tagName
        };
        // For NINKI_STAGE the request also carries TargetId "3". Other stages send no TargetId.
        if (stage == COMMON_GRAPH_PAGE.NINKI_STAGE)
            param.TargetId = "3";
        columnList = recommendLogic.GetCategoryColumn(param, ref totalCount, ref isFailure);
    }

    /// <summary>
    /// Each branch returns seven fixed keyword items. Any stage other than HINNIN_STAGE and
    /// NINSIN_STAGE falls to the last list.
    /// </summary>
    public List<KeywordItem> GetKeyordList(int stage)
    {
        List<KeywordItem> keywordList = new List<KeywordItem>();
        if (stage == COMMON_GRAPH_PAGE.HINNIN_STAGE)
        {
            keywordList.Add(new KeywordItem { Keyword = "恋愛", TagName = "恋愛" });
            keywordList.Add(new KeywordItem { Keyword = "ダイエット方法", TagName = "ダイエット方法" });
            keywordList.Add(new KeywordItem { Keyword = "メイク", TagName = "メイク" });
            keywordList.Add(new KeywordItem { Keyword = "お肌", TagName = "お肌" });
            keywordList.Add(new KeywordItem { Keyword = "PMS", TagName = "PMS" });
            keywordList.Add(new KeywordItem { Keyword = "ヘアスタイル", TagName = "ヘアスタイル" });
            keywordList.Add(new KeywordItem { Keyword = "生理痛", TagName = "生理痛" });
        }
        else if (stage == COMMON_GRAPH_PAGE.NINSIN_STAGE)
        {
            keywordList.Add(new KeywordItem { Keyword = "妊娠中のトラブル・病気", TagName = "妊娠中のトラブル・病気" });
            keywordList.Add(new KeywordItem { Keyword = "マタニティライフ", TagName = "マタニティライフ" });
            keywordList.Add(new KeywordItem { Keyword = "妊娠初期", TagName = "妊娠初期" });
            keywordList.Add(new KeywordItem { Keyword = "妊娠中期", TagName = "妊娠中期" });
            keywordList.Add(new KeywordItem { Keyword = "妊娠後期", TagName = "妊娠後期" });
            keywordList.Add(new KeywordItem { Keyword = "育児エピソード", TagName = "育児エピソード" });
            keywordList.Add(new KeywordItem { Keyword = "赤ちゃん", TagName = "赤ちゃん" });
        }
        else
        {
            keywordList.Add(new KeywordItem { Keyword = "治療", TagName = "治療" });
            keywordList.Add(new KeywordItem { Keyword = "食事", TagName = "食事" });
            keywordList.Add(new KeywordItem { Keyword = "メンタル", TagName = "メンタル" });
            keywordList.Add(new KeywordItem { Keyword = "費用 ", TagName = "費用" });
            keywordList.Add(new KeywordItem { Keyword = "運動", TagName = "運動" });
            keywordList.Add(new KeywordItem { Keyword = "男性不妊", TagName = "男性不妊" });
            keywordList.Add(new KeywordItem { Keyword = "ドクターコラム", TagName = "ドクターコラム" });
        }

        return keywordList;
    }

    /// <summary>
    /// Returns six fixed categories in the listed order, which is not sorted by CategoryId.
    /// </summary>
    public List<CategoryItem> GetCategoryList()
    {
        List<CategoryItem> categoryList = new List<CategoryItem>();
        categoryList.Add(new CategoryItem { CategoryId = "10002", CategoryName = "カラダ" });
        categoryList.Add(new CategoryItem { CategoryId = "10004", CategoryName = "マタニティ" });
        categoryList.Add(new CategoryItem { CategoryId = "10005", CategoryName = "メイク・美容" });
        categoryList.Add(new CategoryItem { CategoryId = "10007", CategoryName = "育児" });
        categoryList.Add(new CategoryItem { CategoryId = "10003", CategoryName = "ダイエット" });
        categoryList.Add(new CategoryItem { CategoryId = "10006", CategoryName = "ライフ" });
        return categoryList;
    }
}
