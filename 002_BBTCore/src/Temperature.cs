/*
 * SQLite row for one day's basal body temperature, keyed by Day, with an input type and model
 * info. ParseString formats the reading to two decimals. IsSameValue compares readings while
 * ignoring the day and the timestamps.
 */
using System;
using System.Globalization;
using BBTCore;
using SQLite;

namespace BBTCore
{
    public class Temperature : LocalBase
    {

        [PrimaryKey]
        public DateTime Day { get; set; }

        public decimal BasalBodyTemperature { get; set; }

        public int InputType { get; set; }

        public string ModelInfo { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }


        public override DateTime GetDate()
        {
            return Day;
        }

        /// <summary>
        /// The result always has two decimals in ja-JP culture: 36.5 becomes "36.50" and 37 becomes
        /// "37.00".
        /// </summary>
        public string ParseString()
        {
            //xx.xxの形式にして返す
            CultureInfo culture = new CultureInfo("ja-JP");
            return this.BasalBodyTemperature.ToString("0.00", culture);
        }

        /// <summary>
        /// 値が同じであるかどうか
        /// </summary>
        /// <param name="other">同じかどうかを調べたい異なるもの</param>
        /// <returns></returns>
        public bool IsSameValue(Temperature other)
        {
            //null の場合は違う
            if (other == null)
            {
                return false;
            }

            // Null and empty ModelInfo are made equal here, so a row with null and a row with ""
            // still match.
            string thisModelInfo = (string.IsNullOrEmpty(ModelInfo)) ? string.Empty : ModelInfo;
            string otherModelInfo = (string.IsNullOrEmpty(other.ModelInfo)) ? string.Empty : other.ModelInfo;

            //値が等しいかどうか比較する
            return this.BasalBodyTemperature == other.BasalBodyTemperature
                && this.InputType == other.InputType
                && string.Equals(thisModelInfo, otherModelInfo);
        }
    }
}
