/*
 * Moves records taken from another app into this app's storage, one DataCopyDto at a time. Each
 * item's DataIdentifer selects which logic class saves it. Temperature and comment items go
 * through their checked save methods, and menstruation items are saved by date. Condition items
 * set only the sex flag, carrying over any other fields already stored for that day.
 */
using System;
using System.Collections.Generic;

namespace BBTCore
{
    /// <summary>
    /// ライトアプリから引き継ぎとの結合クラス
    /// </summary>
    public class DataCopyLogic
    {
        public TemperatureLogic temperatureLogic = new TemperatureLogic();
        public MenstruationLogic menstruationLogic = new MenstruationLogic();
        public CommentLogic commentLogic = new CommentLogic();
        public ConditionLogic conditionLogic = new ConditionLogic();


        /// <summary>
        /// ライトアプリのデータより引き継ぐ
        /// </summary>
        /// <param name="data">ライトアプリから取得したデータ</param>
        public virtual void SaveCopyDataFromLunaLite(List<DataCopyDto> data)
        {
            // Items are handled in list order, so a later item for the same day and kind
            // overwrites an earlier one.
            foreach (var item in data)
            {
                switch (item.DataIdentifer)
                {
                    // Data[0] holds the temperature value and Day the date; the item is stored as
                    // manual input.
                    case DataCopyDto.DataIdentiferType.Temperature:
                        // 手動入力扱い
                        temperatureLogic.SaveOrEditWithCheck(item.Day, item.Data[0], Convert.ToInt32(LocalBbtInputType.Manual), null);
                        break;

                    case DataCopyDto.DataIdentiferType.Menstruation:
                        // For menstruation the date comes from Data[0], not from Day.
                        menstruationLogic.SaveOrEdit(DateUtils.DateFromString(item.Data[0]));
                        break;

                    case DataCopyDto.DataIdentiferType.Comment:
                        // The returned Result is not checked, so an item that fails validation is
                        // skipped without any signal.
                        commentLogic.SaveOrEditWithCheck(item.Day, item.Data[0]);
                        break;

                    case DataCopyDto.DataIdentiferType.Condition:

                        // セックスフラグのみ対応
                        var day = DateUtils.DateFromString(item.Day);
                        // The existing record is read so that only SexFlag changes and all its
                        // other fields are written back unchanged.
                        var conditionHost = conditionLogic.Get(day);
                        if (conditionHost != null)
                        {
                            conditionLogic.SaveOrEdit(DateUtils.DateFromString(item.Day),
                                conditionHost.MedicineFlag, conditionHost.DrinkFlag,
                                conditionHost.TimeFlag, conditionHost.LateFlag, true,
                                conditionHost.OvulationFlg, conditionHost.OvulationChecker,
                                conditionHost.AbnormalBloodFlag, conditionHost.AbdominalPainFlag,
                                conditionHost.MenstrualPainFlag, conditionHost.OvulationPainFlag,
                                conditionHost.LeukorrheaQuantity, conditionHost.LeukorrheaViscosity,
                                conditionHost.LeukorrheaColor);
                        }
                        else
                        {
                            // With no stored record, every other flag is false, the checker is an
                            // empty string and the leukorrhea values are 0.
                            conditionLogic.SaveOrEdit(DateUtils.DateFromString(item.Day), false, false, false, false, true,
                                false, "", false, false, false, false, 0, 0, 0);
                        }

                        break;
                }
            }
        }
    }

    /// <summary>
    /// ライトアプリのからデータ取得時に使用するdto
    /// </summary>
    public class DataCopyDto
    {
        /// <summary>
        /// None, and any other value, matches no case in SaveCopyDataFromLunaLite, so such items
        /// are ignored.
        /// </summary>
        public enum DataIdentiferType
        {
            Temperature,
            Menstruation,
            Comment,
            Condition,
            None
        }

        public DataIdentiferType DataIdentifer { get; set; }
        public string Day { get; set; }
        /// <summary>
        /// Only Data[0] is read, so every handled item needs at least one element.
        /// </summary>
        public string[] Data { get; set; }
    }
}
