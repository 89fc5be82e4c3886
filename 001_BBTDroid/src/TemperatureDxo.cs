/*
 * Converts readings from the thermometer library into core Temperature records, keeping one
 * reading per calendar day. Each reading is rounded to two decimals and merged through Add, which
 * keeps the later reading for a day. The result has times cut to midnight and is sorted by day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BBTCore;
using Android.OS;

namespace BBT.Droid
{
    /// <summary>
    /// temperature convert class
    /// </summary>
    public class TemperatureDxo
    {
        /// <summary>
        /// Convert the specified data.
        /// </summary>
        /// <param name="data">Data.</param>
        public static List<Temperature> Convert(JP.CO.Solvimex.Basalthermometer.BT_temperature[] data)
        {
            var response = new List<Temperature>();
            try {
                for (int i = 0; i < data.Length; i++) {
                    var item = new Temperature();
                    //小数点第３位を四捨五入してる
                    int ss = (int)((data[i].Temperature + 0.005) * 100);
                    // Example: 36.456 becomes 36.461, times 100 gives 3646.1, the int cast cuts it
                    // to 3646, and dividing by 100 gives 36.46.
                    item.BasalBodyTemperature = (decimal)(ss / 100.0);
                    item.UpdatedAt = DateTime.Now;
                    item.CreatedAt = DateTime.Now;
					// The full time is kept here so that Add can compare two readings from the
					// same day.
					item.Day = new DateTime((int)data[i].Year, (int)data[i].Month, (int)data[i].Day,(int)data[i].Hour,(int)data[i].Minute,(int)data[i].Second);
                    item.InputType = System.Convert.ToInt32(LocalBbtInputType.Device);
                    item.ModelInfo = "東芝";
                    Add(item, ref response);
                }
				foreach (var item in response) {
					item.Day = new DateTime (item.Day.Year, item.Day.Month, item.Day.Day);
				}
            } catch {
            }
            // If any reading throws, for example with an invalid date, the records built so far
            // are still returned, sorted by day.
            return response.OrderBy(x => x.Day).ToList();
        }

        /// <summary>
        /// added temperature datas from toshiba thermometer.
        /// </summary>
        /// <param name="data">Added data.</param>
        /// <param name="list">Current list in our observation temperature data list.</param>
        private static void Add(Temperature data, ref List<Temperature> list)
        {
            // Example: readings at 06:00 and 06:30 on one day leave only the 06:30 one. An earlier
            // reading never replaces a later one.
            var result = list.Where(x => x.Day.Year == data.Day.Year
                && x.Day.Month == data.Day.Month && x.Day.Day == data.Day.Day).FirstOrDefault();
            if (result == null)
            {
                list.Add(data);
            }
            else if (data.Day.CompareTo(result.Day) > 0)
            {
                list.Remove(result);
                list.Add(data);
            }
        }
    }
}
