/*
 * One dated basal body temperature from the linked service's history. Both members are serialised
 * as a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace BBTCore
{
    /// <summary>
    /// 連携先の基礎体温データ
    /// </summary>
    [DataContract]
    public class WelsavoTemperatureHistoryRow
    {
        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public decimal Temperature { get; set; }
    }
}
