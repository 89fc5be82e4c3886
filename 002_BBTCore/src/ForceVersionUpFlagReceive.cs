using System.Runtime.Serialization;

namespace BBTCore
{
    /// <summary>
    /// バージョンアップ強制所得メッセージパラメータ
    /// </summary>
    [DataContract]
    public class ForceVersionUpFlagReceive : BaseValneVikReceive
    {
        /// <summary>
        /// ErrorCodeがヌルではない場合に意味を持つ
        /// </summary>
        [DataMember(Name = "versionup")]
        public ForceVersionUpFlag ForceVersionUpFlag { get; set; }
    }
}
