/*
 * Sends daily event data: outbound items come from the base ConvertFrom keyed on DailyEventMaster,
 * and SendEntities posts them together as one ValneVikSendDailyEvent through Logic.SaveData. No
 * local conversion, lookup or blank-row method is overridden here.
 */
namespace BBTCore
{
    public class DailyEventMasterOperator : ValneVikDomainOperatorCommon
    {
        public DailyEventMasterOperator(ValneVikFacade facade, ValneVikLogic logic) : base(facade, logic) { }

        public override List<ValneVikTwoWayData> GetSendEntities()
        {
            return ConvertFrom<ValneVikDailyEvent>(typeof(DailyEventMaster));
        }

        public override List<BaseValneVikReceive> SendEntities(List<ValneVikTwoWayData> entities)
        {
            var receiveEntities = new List<BaseValneVikReceive>();

            // Null or empty input returns an empty list without any request.
            if (entities is null || entities.Count <= 0)
            {
                return receiveEntities;
            }

            // One request for the whole batch. Cast throws on any item that is not a
            // ValneVikDailyEvent.
            var receiveModel = Logic.SaveData<DailyEventMaster>(new ValneVikSendDailyEvent
            {
                EventDataList = entities.Cast<ValneVikDailyEvent>().ToArray(),
            });
            receiveEntities.Add(receiveModel);
            return receiveEntities;
        }
    }
}
