/*
 * Reply contracts for purpose lists. One kind of entry has a name and a status code; the other has
 * a name, display text and an enabled flag. The list wrappers are DataContract types, while the
 * element types carry only DataMember attributes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BBTCore
{
    #region PurposeData

    [DataContract]
    public class ValneVikReceivePurposeData : BaseValneVikReceive
    {
        [DataMember]
        public List<ValneVikPurposeData> PurposeList { get; set; }
    }

    /// <summary>
    /// Status is an int code, carried here without interpretation.
    /// </summary>
    public class ValneVikPurposeData
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Status { get; set; }
    }

    #endregion

    #region PurposeItems

    [DataContract]
    public class ValneVikReceivePurposeItems : BaseValneVikReceive
    {
        [DataMember]
        public List<ValneVikPurposeItem> PurposeList { get; set; }
    }

    /// <summary>
    /// Same as ValneVikPurposeData: there is no DataContract attribute, so public members are
    /// serialized.
    /// </summary>
    public class ValneVikPurposeItem
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string DisplayText { get; set; }

        [DataMember]
        public bool IsEnable { get; set; }
    }

    #endregion
}
