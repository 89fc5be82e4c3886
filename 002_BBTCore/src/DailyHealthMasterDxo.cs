/*
 * Maps health-related daily records to and from other shapes. A list of DailyHealthMaster becomes
 * a ValneVikSendDailyHealth payload, entry by entry, and a list of Condition becomes
 * DailyHealthMaster again. Every conversion here rejects a null argument with
 * ArgumentNullException.
 */
namespace BBTCore
{
    /// <summary>
    /// 日常記録 健康関連Dxo
    /// </summary>
    public static class DailyHealthMasterDxo
    {
        /// <summary>
        /// List<DailyHealthMaster> ValneVik.SendDailyHealth に変換します
        /// </summary>
        /// <param name="src">日常記録 健康関連</param>
        /// <returns>ValneVik.SendDailyHealth</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static ValneVikSendDailyHealth Convert(List<DailyHealthMaster> src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            ValneVikSendDailyHealth result = new ValneVikSendDailyHealth();

            // An empty list leaves HealthDataList unassigned instead of setting it to an empty
            // array. A non-empty list gets one element per entry, in order.
            int length = src.Count;
            if (length > 0)
            {
                result.HealthDataList = new ValneVikDailyHealth[length];
                for (int i = 0; i < length; i++)
                {
                    // This resolves to the single-entry overload. A null element there throws
                    // ArgumentNullException and aborts the whole conversion.
                    result.HealthDataList[i] = Convert(src[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// DailyHealthMaster ValneVik.SendDailyHealthDataList に変換します
        /// </summary>
        /// <param name="src">日常記録 健康関連</param>
        /// <returns>ValneVik.SendDailyHealthData</returns>
        /// <exception cref="ArgumentNullException"></exception>
        static ValneVikDailyHealth Convert(DailyHealthMaster src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            // Only these fields are sent. Abnormal bleeding, the pain flags and the leukorrhea
            // values are not part of ValneVikDailyHealth.
            return new ValneVikDailyHealth()
            {
                Medicine = src.Medicine,
                Drink = src.Drink,
                StayingUp = src.StayingUp,
                TimeShifted = src.TimeShifted,
                Date = src.RecordDate,
                Ovulation = src.Ovulation,
                OvulationChecker = src.OvulationChecker,
            };
        }

        /// <summary>
        /// List<Condition> List<DailyHealthMaster> に変換します
        /// </summary>
        /// <param name="src">日常記録 健康関連</param>
        /// <returns>List<DailyHealthMaster></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static List<DailyHealthMaster> Convert(List<Condition> src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            // ConvertAll builds a new list with the same count and order, mapping each field one
            // to one. SexFlag has no counterpart here and is dropped; DailyPlanMasterDxo is what
            // carries it.
            return src.ConvertAll(new Converter<Condition, DailyHealthMaster>(localEntity => new DailyHealthMaster()
            {
                RecordDate = localEntity.Day,
                Drink = localEntity.DrinkFlag,
                Medicine = localEntity.MedicineFlag,
                StayingUp = localEntity.LateFlag,
                TimeShifted = localEntity.TimeFlag,
                Ovulation = localEntity.OvulationFlg,
                OvulationChecker = localEntity.OvulationChecker,
                AbnormalBlood = localEntity.AbnormalBloodFlag,
                AbdominalPain = localEntity.AbdominalPainFlag,
                MenstrualPain = localEntity.MenstrualPainFlag,
                OvulationPain = localEntity.OvulationPainFlag,
                LeukorrheaQuantity = localEntity.LeukorrheaQuantity,
                LeukorrheaViscosity = localEntity.LeukorrheaViscosity,
                LeukorrheaColor = localEntity.LeukorrheaColor,
            }));
        }
    }
}
