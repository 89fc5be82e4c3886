/*
 * Adapts basal body temperature data to the shared operator base. Outbound ValneVikBbt items come
 * from the base ConvertFrom keyed on BbtMaster and go to Logic.SaveData as one ValneVikSendBbt.
 * Locally, Temperature records become BbtMaster rows, rows are found by date, and blank rows can
 * be made for a date.
 */
namespace BBTCore
{
    public class BbtMasterOperator : ValneVikDomainOperatorCommon
    {
        public BbtMasterOperator(ValneVikFacade facade, ValneVikLogic logic) : base(facade, logic) { }

        public override List<ValneVikTwoWayData> GetSendEntities()
        {
            return ConvertFrom<ValneVikBbt>(typeof(BbtMaster));
        }

        public override List<BaseValneVikReceive> SendEntities(List<ValneVikTwoWayData> entities)
        {
            var receiveEntities = new List<BaseValneVikReceive>();

            // A null or empty batch returns an empty list and makes no SaveData call.
            if (entities is null || entities.Count <= 0)
            {
                return receiveEntities;
            }

            // The whole batch goes in one request. Cast throws if any item is not a ValneVikBbt.
            var receiveModel = Logic.SaveData<BbtMaster>(new ValneVikSendBbt
            {
                BbtDataList = entities.Cast<ValneVikBbt>().ToArray(),
            });
            receiveEntities.Add(receiveModel);
            return receiveEntities;
        }

        public override LocalMasterBase? ConvertToMasterFromLocal(LocalBase localEntity)
        {
            // localEntity must be a Temperature; otherwise the as-cast yields null and the first
            // property read throws NullReferenceException.
            var temperature = localEntity as Temperature;
            return new BbtMaster
            {
                RecordDate = temperature.Day,
                Bbt = temperature.BasalBodyTemperature,
                InputType = temperature.InputType,
                ModelInfo = temperature.ModelInfo,
                CreatedAt = temperature.CreatedAt,
                UpdatedAt = temperature.UpdatedAt,
            };
        }

        public override int FindMasterBy(List<LocalMasterBase> masterList, LocalBase localEntity)
        {
            // Returns the index of the first master whose RecordDate equals the Temperature's Day
            // exactly, or -1 when none match.
            return masterList.FindIndex(entity =>
                (entity as BbtMaster).RecordDate == (localEntity as Temperature).Day
            );
        }

        public override LocalMasterBase? CreateEmptyLocalMaster(DateTime dateTime)
        {
            return new BbtMaster
            {
                RecordDate = dateTime,
            };
        }
    }
}
