/*
 * Carries daily health flags between Condition records and DailyHealthMaster rows. Outbound
 * ValneVikDailyHealth items come from the base ConvertFrom and go to Logic.SaveData in one
 * ValneVikSendDailyHealth request. Locally, a Condition maps field by field into a master, masters
 * are found by date, and blank masters can be made for a date. The same Condition type also feeds
 * DailyPlanMaster, which takes only its sex flag.
 */
namespace BBTCore
{
    public class DailyHealthMasterOperator : ValneVikDomainOperatorCommon
    {
        public DailyHealthMasterOperator(ValneVikFacade facade, ValneVikLogic logic) : base(facade, logic) { }

        public override List<ValneVikTwoWayData> GetSendEntities()
        {
            return ConvertFrom<ValneVikDailyHealth>(typeof(DailyHealthMaster));
        }

        public override List<BaseValneVikReceive> SendEntities(List<ValneVikTwoWayData> entities)
        {
            var receiveEntities = new List<BaseValneVikReceive>();

            // Null or empty input ends here with an empty list and no request.
            if (entities is null || entities.Count <= 0)
            {
                return receiveEntities;
            }

            // The whole batch goes in one request. Cast throws on any item that is not a
            // ValneVikDailyHealth.
            var receiveModel = Logic.SaveData<DailyHealthMaster>(new ValneVikSendDailyHealth
            {
                HealthDataList = entities.Cast<ValneVikDailyHealth>().ToArray(),
            });
            receiveEntities.Add(receiveModel);
            return receiveEntities;
        }

        public override LocalMasterBase? ConvertToMasterFromLocal(LocalBase localEntity)
        {
            // localEntity has to be a Condition, or the as-cast gives null and the property reads
            // throw NullReferenceException.
            var condition = localEntity as Condition;
            return new DailyHealthMaster
            {
                RecordDate = condition.Day,
                Medicine = condition.MedicineFlag,
                Drink = condition.DrinkFlag,
                StayingUp = condition.LateFlag,
                TimeShifted = condition.TimeFlag,
                Ovulation = condition.OvulationFlg,
                OvulationChecker = condition.OvulationChecker,
                AbnormalBlood = condition.AbnormalBloodFlag,
                AbdominalPain = condition.AbdominalPainFlag,
                MenstrualPain = condition.MenstrualPainFlag,
                OvulationPain = condition.OvulationPainFlag,
                LeukorrheaQuantity = condition.LeukorrheaQuantity,
                LeukorrheaViscosity = condition.LeukorrheaViscosity,
                LeukorrheaColor = condition.LeukorrheaColor,
                CreatedAt = condition.CreatedAt,
                UpdatedAt = condition.UpdatedAt,
            };
        }

        public override int FindMasterBy(List<LocalMasterBase> masterList, LocalBase localEntity)
        {
            // Yields the index of the first master dated exactly on the Condition's Day, or -1 if
            // there is none.
            return masterList.FindIndex(entity =>
                (entity as DailyHealthMaster).RecordDate == (localEntity as Condition).Day
            );
        }

        public override LocalMasterBase? CreateEmptyLocalMaster(DateTime dateTime)
        {
            return new DailyHealthMaster
            {
                RecordDate = dateTime,
            };
        }
    }
}
