/*
 * Sends menstruation data: outbound ValneVikMenstruation items come from the base ConvertFrom
 * keyed on MenstruationMaster and are posted together as one ValneVikSendMenstruation via
 * Logic.SaveData. No local conversion, lookup or blank-row method is overridden here.
 */
namespace BBTCore
{
    public class MenstruationMasterOperator : ValneVikDomainOperatorCommon
    {
        public MenstruationMasterOperator(ValneVikFacade facade, ValneVikLogic logic) : base(facade, logic) { }

        public override List<ValneVikTwoWayData> GetSendEntities()
        {
            return ConvertFrom<ValneVikMenstruation>(typeof(MenstruationMaster));
        }

        public override List<BaseValneVikReceive> SendEntities(List<ValneVikTwoWayData> entities)
        {
            var receiveEntities = new List<BaseValneVikReceive>();

            // Null or empty input gives an empty list and no request.
            if (entities is null || entities.Count <= 0)
            {
                return receiveEntities;
            }

            // One request carries every entity. Cast throws if any item is not a
            // ValneVikMenstruation.
            var receiveModel = Logic.SaveData<MenstruationMaster>(new ValneVikSendMenstruation
            {
                MensDataList = entities.Cast<ValneVikMenstruation>().ToArray(),
            });
            receiveEntities.Add(receiveModel);
            return receiveEntities;
        }
    }
}
