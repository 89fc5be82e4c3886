/*
 * Moves daily memo text between Comment records and DailyMemoMaster rows, and sends
 * ValneVikDailyMemo items, gathered by the base ConvertFrom, as one ValneVikSendDailyMemo through
 * Logic.SaveData. Masters are matched to a Comment by date, and a blank master can be created for
 * a date.
 */
namespace BBTCore
{
    public class DailyMemoMasterOperator : ValneVikDomainOperatorCommon
    {
        public DailyMemoMasterOperator(ValneVikFacade facade, ValneVikLogic logic) : base(facade, logic) { }

        public override List<ValneVikTwoWayData> GetSendEntities()
        {
            return ConvertFrom<ValneVikDailyMemo>(typeof(DailyMemoMaster));
        }

        public override List<BaseValneVikReceive> SendEntities(List<ValneVikTwoWayData> entities)
        {
            var receiveEntities = new List<BaseValneVikReceive>();

            if (entities is null || entities.Count <= 0)
            {
                return receiveEntities;
            }

            // All items go in one request; Cast throws if any of them is not a ValneVikDailyMemo.
            var receiveModel = Logic.SaveData<DailyMemoMaster>(new ValneVikSendDailyMemo
            {
                MemoDataList = entities.Cast<ValneVikDailyMemo>().ToArray(),
            });
            receiveEntities.Add(receiveModel);
            return receiveEntities;
        }

        public override LocalMasterBase? ConvertToMasterFromLocal(LocalBase localEntity)
        {
            // A non-Comment localEntity makes this null and the next property read throws.
            var comment = localEntity as Comment;
            return new DailyMemoMaster
            {
                RecordDate = comment.Day,
                Memo = comment.CommentRecord,
                CreatedAt = comment.CreatedAt,
                UpdatedAt = comment.UpdatedAt,
            };
        }

        public override int FindMasterBy(List<LocalMasterBase> masterList, LocalBase localEntity)
        {
            // Exact date match on RecordDate against Day, or -1 when no master fits.
            return masterList.FindIndex(entity =>
                (entity as DailyMemoMaster).RecordDate == (localEntity as Comment).Day
            );
        }

        public override LocalMasterBase? CreateEmptyLocalMaster(DateTime dateTime)
        {
            // Only RecordDate is set; Memo and the timestamps are left unset.
            return new DailyMemoMaster
            {
                RecordDate = dateTime,
            };
        }
    }
}
