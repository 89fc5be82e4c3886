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
            // An empty list returns a result with HealthDataList left null, not an empty array.
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            ValneVikSendDailyHealth result = new ValneVikSendDailyHealth();

            int length = src.Count;
            if (length > 0)
            {
                result.HealthDataList = new ValneVikDailyHealth[length];
                for (int i = 0; i < length; i++)
                {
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

            // The nullable fields are cast directly. A Condition with a null Day or a null flag
            // throws InvalidOperationException, for example a plan-only row built with just Day
            // and SexFlag.
            return src.ConvertAll(new Converter<Condition, DailyHealthMaster>(localEntity => new DailyHealthMaster()
            {
                RecordDate = (DateTime)localEntity.Day,
                Drink = (bool)localEntity.DrinkFlag,
                Medicine = (bool)localEntity.MedicineFlag,
                StayingUp = (bool)localEntity.LateFlag,
                TimeShifted = (bool)localEntity.TimeFlag,
                Ovulation = (bool)localEntity.OvulationFlg,
                OvulationChecker = localEntity.OvulationChecker,
                AbnormalBlood = (bool)localEntity.AbnormalBloodFlag,
                AbdominalPain = (bool)localEntity.AbdominalPainFlag,
                MenstrualPain = (bool)localEntity.MenstrualPainFlag,
                OvulationPain = (bool)localEntity.OvulationPainFlag,
                LeukorrheaQuantity = localEntity.LeukorrheaQuantity,
                LeukorrheaViscosity = localEntity.LeukorrheaViscosity,
                LeukorrheaColor = localEntity.LeukorrheaColor,
            }));
        }
    }
}
