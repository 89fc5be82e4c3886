/*
 * Types for app version data: the latest version code, and the text of a version-up dialog with a
 * list of per-item details. String constants are named after a detail's Target, Charge and Stage
 * fields.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;

namespace BBTCore
{
    #region ValneVikMasterData

    public class VersionCode
    {
        public int LatestVersionCode { get; set; }
    }

    public class VersionUpDialogueText
    {
        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// Unlike Title and Message, DetailList has no DataMember attribute.
        /// </summary>
        public List<VersionUpDialogueDetail> DetailList { get; set; }
    }

    public class VersionUpDialogueDetail
    {
        [DataMember]
        public string Detail { get; set; }

        [DataMember]
        public string Version{ get; set; }

        [DataMember]
        public string Target { get; set; }

        [DataMember]
        public string Charge { get; set; }

        [DataMember]
        public string Stage { get; set; }
    }

    /// <summary>
    /// The text of each constant equals its name, and All appears in all three sets of constants.
    /// </summary>
    public class VersionUpTargetTypes
    {
        public const string All = "All";
        public const string Local = "Local";
        public const string Login = "Login";
    }

    public class VersionUpChargeTypes
    {
        public const string All = "All";
        public const string InCharge = "InCharge";
        public const string NotInCharge = "NotInCharge";
    }

    public class VersionUpStageTypes
    {
        public const string All = "All";
        /// <summary>
        /// Spelled BirthControll in both name and value, so text matched against this constant must
        /// use that spelling.
        /// </summary>
        public const string BirthControll = "BirthControll";
        public const string Pregnancy = "Pregnancy";
        public const string DuringPregnancy = "DuringPregnancy";
        public const string Undefine = "Undefine";
    }


    #endregion
}
