/*
 * Filters and trims lists of dated entities. It keeps entries from the last six months, keeps the
 * newest MenstruationMaxCycleCount entries, and splits send lists into batches of 95. Several
 * methods sort the caller's list in place, so the caller sees the new order.
 */
using System.Collections.Generic;

namespace BBTCore
{
    public static class Specification
    {
        /// <summary>
        /// 引数リスト全てに正当性判定を行い、表示対象月範囲に合致した日付のリストを返却する。
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static List<LocalMasterBase> GetLocalMasterInRange(List<LocalMasterBase> list)
        {
            // The cutoff is today minus halfAyear months. FindAll returns a new list and leaves
            // the input unchanged.
            return list.FindAll(entity => entity.GetDate() >= System.DateTime.Today.AddMonths(-Const.halfAyear));
        }

        public static List<LocalBase> GetLocaInRange(List<LocalBase> list)
        {
            // Sorts the caller's list newest first before filtering, so the result is newest first
            // too.
            list.Sort((a, b) => System.DateTime.Compare(b.GetDate(), a.GetDate()));

            return list.FindAll(entity => entity.GetDate() >= System.DateTime.Today.AddMonths(-Const.halfAyear));
        }

        public static List<LocalBase> GetLocalMensListInRange(List<LocalBase> mensList)
        {
            // In-place newest-first sort, then keeps at most the MenstruationMaxCycleCount latest; an empty list gives an
            // empty list.
            mensList.Sort((a, b) => System.DateTime.Compare(b.GetDate(), a.GetDate()));
            return mensList.GetRange(0, mensList.Count > Const.MenstruationMaxCycleCount ? Const.MenstruationMaxCycleCount : mensList.Count);
        }

        public static List<LocalMasterBase> GetMasterMensListInRange(List<LocalMasterBase> mensList)
        {
            mensList.Sort((a, b) => System.DateTime.Compare(b.GetDate(), a.GetDate()));
            return mensList.GetRange(0, mensList.Count > Const.MenstruationMaxCycleCount ? Const.MenstruationMaxCycleCount : mensList.Count);
        }

        public static List<List<ValneVikTwoWayData>> DivideSendEntities(List<ValneVikTwoWayData> sendEntities)
        {

            const double limit = 95.0;

            var returnList = new List<List<ValneVikTwoWayData>>();

            // The batch count is the ceiling: 200 entities give 3 batches of 95, 95 and 10.
            var loop = (int)System.Math.Ceiling(sendEntities.Count / limit);

            if (loop > 0)
            {
                for (int i = 0; i < loop; i++)
                {
                    var remaining = sendEntities.Count - (i * limit);
                    var count = (int)System.Math.Min(remaining, limit);

                    // GetRange copies references into a new list. The last batch takes only the
                    // remaining count.
                    returnList.Add(sendEntities.GetRange(i * (int)limit, count));
                }
            }
            else
            {
                // An empty input yields one batch holding that same empty list, not an empty outer
                // list.
                returnList.Add(sendEntities);
            }

            return returnList;
        }
    }
}
