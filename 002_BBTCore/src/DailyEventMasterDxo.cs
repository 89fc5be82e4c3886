/*
 * Converts daily event records between the ValneVik wire shape, where every field is a string
 * code, and the app's DailyHealthMaster, DailyPlanMaster and Condition types, which use bools and
 * ints. Receiving splits each event into a health entry, a plan entry, or both. Sending does the
 * reverse: it pairs health and plan entries by RecordDate and emits the health days first, then
 * the days that have only a plan entry. The value helpers fix the code mapping, with "0"/"1" for
 * most flags and "0"/"2" for the pains. SeparateUpdateDeleteList then splits a send payload into
 * fields to set and fields to delete. Both pairing methods remove the matched entries from the
 * plan list the caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BBTCore
{
    /// <summary>
    /// 日常記録マスターDxoです。
    /// </summary>
    public class DailyEventMasterDxo
    {

        /// <summary>
        /// ValneVikReceiveDailyEventからDailyEventListHolderに変換します。
        /// 相互変換時に値が欠損しないように注意してください。
        /// 
        /// valneVikReceiveDailyEvent.EventDataList が null の場合は要素数0のリストを返します。
        /// </summary>
        /// <param name="valneVikReceiveDailyEvent">ValneVik.Receiveのデータ</param>
        /// <returns>DailyEventListHolder</returns>
        public static DailyEventListHolder ConvertToDailyEventListHolder(ValneVikReceiveDailyEvent valneVikReceiveDailyEvent)
        {
            // These two lists go straight into the returned holder, so the caller gets these
            // instances, not copies.
            List<DailyHealthMaster> resultDailyHealthList = [];
            List<DailyPlanMaster> resultDailyPlanList = [];

            if (valneVikReceiveDailyEvent.EventDataList == null)
            {
                return new DailyEventListHolder
                {
                    DailyHealthList = resultDailyHealthList,
                    DailyPlanList = resultDailyPlanList,
                };
            }

            // Each event is tested twice, independently, so it may give a health entry, a plan
            // entry, both or neither. An event whose fields are all null, Sex included, is
            // dropped.
            foreach (var eventData in valneVikReceiveDailyEvent.EventDataList)
            {
                // A health entry is made only when at least one of these thirteen fields is
                // present. Sex is not part of this test, so an event on date D carrying only Sex
                // "1" gives no health entry, only the plan entry below.
                if (eventData.Drink != null
                    || eventData.MedicineUse != null
                    || eventData.MissedMeasureTime != null
                    || eventData.LackOfSleep != null
                    || eventData.Ovulation != null
                    || eventData.OvulationChecker != null
                    || eventData.Bleeding != null
                    || eventData.AbdominalPain != null
                    || eventData.MenstrualPain != null
                    || eventData.OvulationPain != null
                    || eventData.LeukorrheaColor != null
                    || eventData.LeukorrheaQuantity != null
                    || eventData.LeukorrheaViscosity != null)
                {
                    // The flags go through ConvertBoolValue, so "1" and "2" give true while null
                    // and "0" give false; the pains sent as "2" come back as true this way.
                    // AbnormalBlood depends only on presence: any non-null Bleeding code gives
                    // true. The leukorrhea codes become ints, with null read as 0.
                    DailyHealthMaster dailyHealthMaster = new()
                    {
                        RecordDate = eventData.Date,
                        Drink = ConvertBoolValue(eventData.Drink),
                        Medicine = ConvertBoolValue(eventData.MedicineUse),
                        StayingUp = ConvertBoolValue(eventData.LackOfSleep),
                        TimeShifted = ConvertBoolValue(eventData.MissedMeasureTime),
                        Ovulation = ConvertBoolValue(eventData.Ovulation),
                        OvulationChecker = eventData.OvulationChecker,
                        AbnormalBlood = (eventData.Bleeding != null),
                        AbdominalPain = ConvertBoolValue(eventData.AbdominalPain),
                        MenstrualPain = ConvertBoolValue(eventData.MenstrualPain),
                        OvulationPain = ConvertBoolValue(eventData.OvulationPain),
                        LeukorrheaQuantity = ConvertIntValue(eventData.LeukorrheaQuantity),
                        LeukorrheaViscosity = ConvertIntValue(eventData.LeukorrheaViscosity),
                        LeukorrheaColor = ConvertIntValue(eventData.LeukorrheaColor),
                    };

                    resultDailyHealthList.Add(dailyHealthMaster);
                }

                // Only a null Sex is skipped, so Sex "0" still creates a plan entry, with Sex
                // false.
                if (eventData.Sex != null)
                {
                    DailyPlanMaster dailyPlanMaster = new()
                    {
                        RecordDate = eventData.Date,
                        Sex = ConvertBoolValue(eventData.Sex),
                    };
                    resultDailyPlanList.Add(dailyPlanMaster);
                }
            }

            // Entries keep the order of EventDataList and are not merged, so two events on the
            // same date give two entries.
            return new DailyEventListHolder
            {
                DailyHealthList = resultDailyHealthList,
                DailyPlanList = resultDailyPlanList,
            };
        }

        /// <summary>
        /// DailyHealthMasterListとDailyPlanMasterListを
        /// ValneVikSendDailyEventに変換します。
        /// </summary>
        /// <param name="dailyHealthMasterList">DailyHealthMaster</param>
        /// <param name="dailyPlanMasterList">DailyPlanMaster</param>
        /// <returns>ValneVikSendDailyEvent</returns>
        /// <exception cref="ArgumentNullException">引数が null</exception>
        public static ValneVikSendDailyEvent ConvertToValneVikSendDailyEvent(List<DailyHealthMaster> dailyHealthMasterList, List<DailyPlanMaster> dailyPlanMasterList)
        {
            // Builds one outgoing event per health entry, then one per plan entry left unmatched.
            // Example: health dates D1 and D2 with plan dates D2 and D3 give D1 with Sex "0", then
            // D2 with the plan's Sex, then D3 with every health field "0". That is 3 events in
            // all, and the caller's plan list is left holding only D3.
            if (dailyHealthMasterList == null ||
                dailyPlanMasterList == null)
            {
                throw new ArgumentNullException();
            }

            // The first array is sized to the health list because every health entry produces
            // exactly one event, whether or not a plan matches it.
            ValneVikDailyEvent[] eventDataListForHealth = new ValneVikDailyEvent[dailyHealthMasterList.Count];
            for (int i = 0; i < dailyHealthMasterList.Count; i++)
            {
                var destObject = dailyHealthMasterList[i];

                // Find returns the first plan with an equal RecordDate, or null. With null, the
                // later Remove finds nothing and the list is unchanged. A second plan on the same
                // date stays in the list and later becomes a separate plan-only event.
                var sourceObject = dailyPlanMasterList.Find(x => x.RecordDate == destObject.RecordDate);

                // The ordinary flags go through ConvertStringValue(bool) to "1"/"0". The three
                // pains go through ConvertStringValue2 to "2"/"0", and the leukorrhea ints go
                // through the int overload to their decimal text. This mirrors the receive mapping
                // in ConvertToDailyEventListHolder.
                eventDataListForHealth[i] = new ValneVikDailyEvent()
                {
                    Date = destObject.RecordDate,
                    Sex = (sourceObject != null)
                     ? ConvertStringValue(sourceObject.Sex)
                     : "0", //　`dailyHealthMasterList` に存在する日 かつ `dailyPlanMasterList` に存在しない日 は性行為なし「0」を明示的に指定
                    MedicineUse = ConvertStringValue(destObject.Medicine),
                    Drink = ConvertStringValue(destObject.Drink),
                    LackOfSleep = ConvertStringValue(destObject.StayingUp),
                    MissedMeasureTime = ConvertStringValue(destObject.TimeShifted),
                    Ovulation = ConvertStringValue(destObject.Ovulation),
                    OvulationChecker = destObject.OvulationChecker,
                    Bleeding = destObject.AbnormalBlood ? "2" : null, // 異常出血の存在有無で、なしは明示的に null、ありは異常なし「2」を指定
                    AbdominalPain = ConvertStringValue2(destObject.AbdominalPain),
                    MenstrualPain = ConvertStringValue2(destObject.MenstrualPain),
                    OvulationPain = ConvertStringValue2(destObject.OvulationPain),
                    LeukorrheaQuantity = ConvertStringValue(destObject.LeukorrheaQuantity),
                    LeukorrheaViscosity = ConvertStringValue(destObject.LeukorrheaViscosity),
                    LeukorrheaColor = ConvertStringValue(destObject.LeukorrheaColor),
                };

                // 処理した性交日変数は削除し、残ったオブジェクトは性交日のみの存在となるように処置
                dailyPlanMasterList.Remove(sourceObject);
            }

            // 性交日のみのデータを処理
            ValneVikDailyEvent[] eventDataListForPlan = new ValneVikDailyEvent[dailyPlanMasterList.Count];
            // Only plans that were not removed above reach this loop: those with no health entry
            // on their date, plus any extra plans that repeated a date already matched.
            for (int i = 0; i < dailyPlanMasterList.Count; i++)
            {
                var destObject = dailyPlanMasterList[i];

                // Sex is the only value taken from the plan. Because the other fields hold "0" or
                // null, SeparateUpdateDeleteList turns every one of them into a delete request.
                eventDataListForPlan[i] = new ValneVikDailyEvent()
                {
                    Date = destObject.RecordDate,
                    Sex = ConvertStringValue(destObject.Sex),
                    MedicineUse = "0", // 基礎体温や、体調変化を自己入力したわけではないとして 0 を指定
                    Drink = "0",
                    LackOfSleep = "0",
                    MissedMeasureTime = "0",
                    Ovulation = "0",
                    OvulationChecker = null, // 排卵チェッカー反応自己入力したわけではないとして null を指定
                    Bleeding = null, // 子宮出血自己入力したわけではないとして null を指定
                    AbdominalPain = "0",
                    MenstrualPain = "0",
                    OvulationPain = "0",
                    LeukorrheaQuantity = "0",
                    LeukorrheaViscosity = "0",
                    LeukorrheaColor = "0",
                };
            }

            // 性交日を含むデータを結合
            ValneVikSendDailyEvent result = new();
            // Health-derived events come first, and plan-only events start at index
            // eventDataListForHealth.Length. For example, 2 and 1 events fill indices 0–1 and then
            // 2.
            result.EventDataList = new ValneVikDailyEvent[eventDataListForHealth.Length + eventDataListForPlan.Length];
            eventDataListForHealth.CopyTo(result.EventDataList, 0);
            eventDataListForPlan.CopyTo(result.EventDataList, eventDataListForHealth.Length);
            return result;
        }

        /// <summary>
        /// DailyHealthMasterListとDailyPlanMasterListからConditionのリストを作成します。
        /// </summary>
        /// <param name="dailyHealthMasterList">DailyHealthMaster</param>
        /// <param name="dailyPlanMasterList">DailyPlanMaster</param>
        /// <returns>Conditionのリスト</returns>
        public static List<Condition> ConvertToCoditionList(List<DailyHealthMaster> dailyHealthMasterList, List<DailyPlanMaster> dailyPlanMasterList)
        {
            // Either list may be null here, unlike in ConvertToValneVikSendDailyEvent. A null
            // health list yields only plan-only conditions.
            List<Condition> resultList = [];
            // Pairing works as in ConvertToValneVikSendDailyEvent but keeps bools: each health
            // entry becomes one Condition, and a plan on the same date supplies SexFlag, otherwise
            // false.
            if (dailyHealthMasterList != null)
            {
                foreach (var dailyHealthMaster in dailyHealthMasterList)
                {
                    // With a null plan list the null-conditional calls leave sourceObject null.
                    // With a non-null list, each matched plan is removed from the caller's list,
                    // so this call changes that list.
                    var sourceObject = dailyPlanMasterList?.Find(x => x.RecordDate == dailyHealthMaster.RecordDate);
                    Condition condition = new()
                    {
                        Day = dailyHealthMaster.RecordDate,
                        DrinkFlag = dailyHealthMaster.Drink,
                        MedicineFlag = dailyHealthMaster.Medicine,
                        LateFlag = dailyHealthMaster.StayingUp,
                        TimeFlag = dailyHealthMaster.TimeShifted,
                        OvulationFlg = dailyHealthMaster.Ovulation,
                        OvulationChecker = dailyHealthMaster.OvulationChecker,
                        AbnormalBloodFlag = dailyHealthMaster.AbnormalBlood,
                        AbdominalPainFlag = dailyHealthMaster.AbdominalPain,
                        MenstrualPainFlag = dailyHealthMaster.MenstrualPain,
                        OvulationPainFlag = dailyHealthMaster.OvulationPain,
                        LeukorrheaQuantity = dailyHealthMaster.LeukorrheaQuantity,
                        LeukorrheaViscosity = dailyHealthMaster.LeukorrheaViscosity,
                        LeukorrheaColor = dailyHealthMaster.LeukorrheaColor,
                        SexFlag = (sourceObject != null) ? sourceObject.Sex : false,
                    };

                    // 処理した性交日変数は削除し、残ったオブジェクトは性交日のみの存在となるように処置
                    dailyPlanMasterList?.Remove(sourceObject);
                    resultList.Add(condition);
                }
            }


            // Only the plans not consumed above remain here. Each becomes a Condition with just
            // Day and SexFlag, and no health field is assigned.
            if (dailyPlanMasterList != null)
            {
                foreach (var dailyPlanMaster in dailyPlanMasterList)
                {
                    Condition condition = new()
                    {
                        Day = dailyPlanMaster.RecordDate,
                        SexFlag = dailyPlanMaster.Sex,
                    };

                    resultList.Add(condition);
                }
            }

            // Health-derived conditions come first and plan-only ones after them; the list is not
            // sorted by Day.
            return resultList;
        }

        /// <summary>
        /// Any text that int.TryParse rejects, null included, reads as false. Any nonzero integer
        /// reads as true, so "1" and "2" both give true and "0" gives false.
        /// </summary>
        private static bool ConvertBoolValue(string strValue)
        {
            int ret = 0;

            if(!int.TryParse(strValue, out ret))
            {
                return false;
            };
            return ret != 0;
        }

        /// <summary>
        /// Convert.ToInt32 turns true into 1 and false into 0, so the results are "1" and "0".
        /// </summary>
        public static string ConvertStringValue(bool value)
        {
            int tmp = Convert.ToInt32(value);

            return Convert.ToString(tmp);
        }

        /// <summary>
        /// Used for the pain fields, whose set value is "2" rather than "1". ConvertBoolValue reads
        /// "2" back as true, which keeps the round trip intact.
        /// </summary>
        public static string ConvertStringValue2(bool value)
        {
            if (value)
                return "2";

            return "0";
        }

        /// <summary>
        /// Null becomes 0. Any other text goes to Convert.ToInt32, which turns "3" into 3 and
        /// throws FormatException for text that is not an integer.
        /// </summary>
        public static int ConvertIntValue(string value)
        {
            if (value == null)
                return 0;
            int result = Convert.ToInt32(value);

            return result;
        }

        /// <summary>
        /// Overload picked for the int leukorrhea codes; for example, 3 becomes "3".
        /// </summary>
        public static string ConvertStringValue(int value)
        {
            return value.ToString();
        }
        /// <summary>
        /// 送信日常イベントを更新リストと削除リストに分ける
        /// </summary>
        /// <param name="sendDailyEvent"></param>
        /// <param name="updateDailyEvent"></param>
        /// <param name="deleteDailyEvent"></param>
        public static void SeparateUpdateDeleteList(ValneVikSendDailyEvent sendDailyEvent,
                                                     out ValneVikSendDailyEvent updateDailyEvent,
                                                     out ValneVikDeleteDailyEventList deleteDailyEvent)
        {
            // Both outputs are created before the null check. A null input therefore still gives
            // two non-null objects, but their EventDataList is never assigned.
            updateDailyEvent = new ValneVikSendDailyEvent();
            deleteDailyEvent = new ValneVikDeleteDailyEventList();

            if (sendDailyEvent == null)
                return;

            List<ValneVikDailyEvent> eventList = new();
            List<ValneVikDeleteDailyEvent> deleteDailyEventList = new();

            // Each event can give an update entry holding only its set fields and a delete entry
            // naming its unset fields, both with the same Date, so one day can appear in both
            // outputs.
            foreach (var eventData in sendDailyEvent.EventDataList)
            {
                ValneVikDailyEvent destEventData = new();
                destEventData.Date = eventData.Date;

                ValneVikDeleteDailyEvent deleteEventData = new();
                deleteEventData.Date = eventData.Date;

                // The names of unset fields are collected as string literals, so renaming a
                // ValneVikDailyEvent property does not update them.
                List<string> deleteProperty = new();

                // Drink, MedicineUse, LackOfSleep, MissedMeasureTime, Sex and Ovulation count as
                // set only when exactly "1". Bleeding counts as set when non-null, and the pain
                // and leukorrhea fields when not "0". isValid records whether any field counted as
                // set.
                bool isValid = false;

                // 更新と削除に分ける
                if (eventData.Drink == "1")
                {
                    isValid = true;
                    destEventData.Drink = eventData.Drink;
                }
                else
                {
                    deleteProperty.Add("Drink");
                }

                if (eventData.MedicineUse == "1")
                {
                    isValid = true;
                    destEventData.MedicineUse = eventData.MedicineUse;
                }
                else
                {
                    deleteProperty.Add("MedicineUse");
                }
                if (eventData.LackOfSleep == "1")
                {
                    isValid = true;
                    destEventData.LackOfSleep = eventData.LackOfSleep;
                }
                else
                {
                    deleteProperty.Add("LackOfSleep");
                }
                if (eventData.MissedMeasureTime == "1")
                {
                    isValid = true;
                    destEventData.MissedMeasureTime = eventData.MissedMeasureTime;
                }
                else
                {
                    deleteProperty.Add("MissedMeasureTime");
                }
                if (eventData.Sex == "1")
                {
                    isValid = true;
                    destEventData.Sex = eventData.Sex;
                }
                else
                {
                    deleteProperty.Add("Sex");
                }
                // OvulationChecker follows Ovulation: it is sent only with Ovulation "1", and
                // otherwise it is deleted along with Ovulation, whatever its own value.
                if (eventData.Ovulation == "1")
                {
                    isValid = true;
                    destEventData.Ovulation = eventData.Ovulation;
                    destEventData.OvulationChecker = eventData.OvulationChecker;
                }
                else
                {
                    deleteProperty.Add("Ovulation");
                    deleteProperty.Add("OvulationChecker");
                }

                // Bleeding is judged by presence alone. The "2" written by
                // ConvertToValneVikSendDailyEvent is kept, and null is deleted.
                if (eventData.Bleeding != null)
                {
                    isValid = true;
                    destEventData.Bleeding = eventData.Bleeding;
                }
                else
                {
                    deleteProperty.Add("Bleeding");
                }

                // 下腹部痛
                if (eventData.AbdominalPain != "0")
                {
                    // These fields use the opposite test: any value other than "0" counts as set.
                    // So a pain "2" or a leukorrhea code "3" is sent, and "0" is deleted.
                    isValid = true;
                    destEventData.AbdominalPain = eventData.AbdominalPain;
                }
                else
                {
                    deleteProperty.Add("AbdominalPain");
                }

                if (eventData.MenstrualPain != "0")
                {
                    isValid = true;
                    destEventData.MenstrualPain = eventData.MenstrualPain;
                }
                else
                {
                    deleteProperty.Add("MenstrualPain");
                }

                if (eventData.OvulationPain != "0")
                {
                    isValid = true;
                    destEventData.OvulationPain = eventData.OvulationPain;
                }
                else
                {
                    deleteProperty.Add("OvulationPain");
                }

                if (eventData.LeukorrheaQuantity != "0")
                {
                    isValid = true;
                    destEventData.LeukorrheaQuantity = eventData.LeukorrheaQuantity;
                }
                else
                {
                    deleteProperty.Add("LeukorrheaQuantity");
                }
                if (eventData.LeukorrheaViscosity != "0")
                {
                    isValid = true;
                    destEventData.LeukorrheaViscosity = eventData.LeukorrheaViscosity;
                }
                else
                {
                    deleteProperty.Add("LeukorrheaViscosity");
                }
                if (eventData.LeukorrheaColor != "0")
                {
                    isValid = true;
                    destEventData.LeukorrheaColor = eventData.LeukorrheaColor;
                }
                else
                {
                    deleteProperty.Add("LeukorrheaColor");
                }
                // Example: Drink "1", Sex "0", Bleeding null and every other field "0" give an
                // update entry with only Drink and a delete entry that lists the other thirteen
                // names.
                if (isValid)
                {
                    eventList.Add(destEventData);
                }

                // An event with every field set adds no delete entry.
                if (deleteProperty.Count > 0)
                {
                    deleteEventData.Properties = deleteProperty.ToArray();
                    deleteDailyEventList.Add(deleteEventData);
                }
            }


            // Both arrays keep input order and are empty when the input list is empty.
            updateDailyEvent.EventDataList = eventList.ToArray();
            deleteDailyEvent.EventDataList = deleteDailyEventList.ToArray();
        }

        /// <summary>
        /// DailyHealthMasterとDailyPlanMasterの結合用オブジェクト
        /// </summary>
        public class DailyEventListHolder
        {
            /// <summary>
            /// Holds the entries produced by ConvertToDailyEventListHolder; the two lists can hold
            /// the same date.
            /// </summary>
            public List<DailyHealthMaster> DailyHealthList { get; set; }
            public List<DailyPlanMaster> DailyPlanList { get; set; }
        }
    }
}
