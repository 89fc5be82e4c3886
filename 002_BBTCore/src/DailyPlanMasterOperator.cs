/*
 * Maps the sex flag of a Condition record into a DailyPlanMaster and sends ValneVikDailyPlan
 * items, gathered by the base ConvertFrom, in one ValneVikSendDailyPlan through Logic.SaveData.
 * DailyHealthMaster is built from the same Condition type, so one Condition feeds two masters that
 * both take its Day as RecordDate.
 */
namespace BBTCore
{
    public class DailyPlanMasterOperator : ValneVikDomainOperatorCommon
    {
        public DailyPlanMasterOperator(ValneVikFacade facade, ValneVikLogic logic) : base(facade, logic) { }

        public override List<ValneVikTwoWayData> GetSendEntities()
        {
            return ConvertFrom<ValneVikDailyPlan>(typeof(DailyPlanMaster));
        }

        public override List<BaseValneVikReceive> SendEntities(List<ValneVikTwoWayData> entities)
        {
            var receiveEntities = new List<BaseValneVikReceive>();

            // Null or empty input returns an empty list without calling SaveData.
            if (entities is null || entities.Count <= 0)
            {
                return receiveEntities;
            }

            // One request for the whole batch. Cast throws on any item that is not a
            // ValneVikDailyPlan.
            var receiveModel = Logic.SaveData<DailyPlanMaster>(new ValneVikSendDailyPlan
            {
                PlanDataList = entities.Cast<ValneVikDailyPlan>().ToArray(),
            });
            receiveEntities.Add(receiveModel);
            return receiveEntities;
        }

        public override LocalMasterBase? ConvertToMasterFromLocal(LocalBase localEntity)
        {
            // Requires a Condition; any other type leaves this null and the property reads throw.
            var condition = localEntity as Condition;
            return new DailyPlanMaster
            {
                RecordDate = condition.Day,
                Sex = condition.SexFlag,
                CreatedAt = condition.CreatedAt,
                UpdatedAt = condition.UpdatedAt,
            };
        }

        public override int FindMasterBy(List<LocalMasterBase> masterList, LocalBase localEntity)
        {
            // Returns the first index whose RecordDate equals the Condition's Day, or -1.
            return masterList.FindIndex(entity =>
                (entity as DailyPlanMaster).RecordDate == (localEntity as Condition).Day
            );
        }

        public override LocalMasterBase? CreateEmptyLocalMaster(DateTime dateTime)
        {
            // A blank row carries only the date; Sex and the timestamps stay unset.
            return new DailyPlanMaster
            {
                RecordDate = dateTime,
            };
        }
    }
}
