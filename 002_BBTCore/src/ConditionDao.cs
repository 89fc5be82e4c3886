using System;

namespace BBTCore
{
    public class ConditionDao : BaseDao<Condition>
    {
        private const string ExceptSexFlag = "MedicineFlag = 0, DrinkFlag = 0, TimeFlag = 0, LateFlag = 0, OvulationFlg = 0, OvulationChecker = null, "
            + "AbnormalBloodFlag = 0, AbdominalPainFlag = 0, MenstrualPainFlag = 0, OvulationPainFlag = 0";

        public ConditionDao() : base(() => BbtDatabase.GetInstance())
        {
        }

        /// <summary>
        /// Clears everything but SexFlag on rows older than six months, leaving the leukorrhea
        /// (colour) columns alone.
        /// </summary>
        public int DeleteHalfYearSexFlag()
        {
            return ClearHalfYear(ExceptSexFlag);
        }

        /// <summary>
        /// Clears everything but SexFlag on rows older than six months, leukorrhea (colour) included.
        /// </summary>
        public int DeleteHalfYearExceptSexFlag()
        {
            return ClearHalfYear(ExceptSexFlag + ", LeukorrheaQuantity = 0, LeukorrheaViscosity = 0, LeukorrheaColor = 0");
        }

        /// <summary>
        /// Clears the abnormal bleeding and the three pain flags on rows older than six months.
        /// </summary>
        public int DeleteHalfYear()
        {
            return ClearHalfYear("AbnormalBloodFlag = 0, AbdominalPainFlag = 0, MenstrualPainFlag = 0, OvulationPainFlag = 0");
        }

        private int ClearHalfYear(string assignments)
        {
            using (var db = GetInstance())
            {
                return db.Execute("update \"Condition\" set " + assignments + " where \"Day\" < ?", DateTime.Today.AddMonths(-Const.halfAyear));
            }
        }
    }
}
