/*
 * Bundle of change history for data exchange: preference and UI rows plus two lists of temperature
 * records. DeserializeHistory reads the JSON and accepts an older layout in which the preference
 * and UI fields sat at the top level. It replaces a missing preference or UI part with an empty
 * row. It fills absent temperature lists from the given local subject.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace BBTCore
{
    /// <summary>
    /// データ連携用履歴
    /// </summary>
    [DataContract]
    public class ValneVikDataChangeHistory
    {
        /// <summary>
        /// Preferenceデータ
        /// </summary>
        [DataMember(Name = "PreferenceData", Order = 0)]
        public PreferenceHistoryRow preferenceData { get; set; }

        /// <summary>
        /// UIデータ
        /// </summary>
        [DataMember(Name = "UiData", Order = 1)]
        public UiHistoryRow uiData { get; set; }

        /// <summary>
        /// 基礎体温データ
        /// </summary>
        [DataMember(Name = "BbtTemp", Order = 2)]
        public List<ValneVikBbt> valneVikBbtList { get; set; }

        /// <summary>
        /// 連携先の基礎体温データ
        /// </summary>
        [DataMember(Name = "WelsavoTemp", Order = 3)]
        public List<WelsavoTemperatureHistoryRow> welsavoTempList { get; set; }
        /// <summary>
        /// Jsonデシリアライズ
        /// </summary>
        /// <param name="localSubject"></param>
        /// <param name="json"></param>
        public static ValneVikDataChangeHistory DeserializeHistory(ValneVikLocalSubject localSubject, string json)
        {
            ValneVikDataChangeHistory history = JsonUtils.DeserializeObject<ValneVikDataChangeHistory>(json);

            // A null deserialization result is passed back as null; the fallbacks below apply only
            // to an object that was read.
            if (history == null) { return null; }

            // レガシー
            if (history.preferenceData == null && history.uiData == null)
            {
                // The same JSON is read a second time as each row type, so when both nested
                // objects are missing, the top-level fields are taken as those rows.
                if (!String.IsNullOrEmpty(json))
                {
                    history.preferenceData = JsonUtils.DeserializeObject<PreferenceHistoryRow>(json);
                    history.uiData = JsonUtils.DeserializeObject<UiHistoryRow>(json);
                }
            }

            // null対策
            if(history.preferenceData == null)
            {
                // A fallback row built with 0 and two nulls, so later code can use preferenceData
                // without a null check.
                history.preferenceData = new PreferenceHistoryRow(0, null, null);
            }

            if (history.uiData == null)
            {
                history.uiData = new UiHistoryRow(0, null, null);
            }

            if (history.welsavoTempList == null)
            {
                // localSubject is touched only when a list is missing, so it must be non-null in
                // that case.
                history.welsavoTempList = localSubject.getWelsavoTemperatureHistoryRow();
            }
            if (history.valneVikBbtList == null)
            {
                history.valneVikBbtList = localSubject.convertWelsavoTemperatureHistoryToValneVikBbt();
            }
            return history;
        }
    }
}
