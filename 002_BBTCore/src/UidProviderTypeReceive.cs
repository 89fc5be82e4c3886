/*
 * Reply data that maps the JSON keys uid, clientId and idProviderType onto string properties, in
 * addition to what BaseValneVikReceive carries.
 */
using System.Runtime.Serialization;

namespace BBTCore
{
    [DataContract]
    public class UidProviderTypeReceive : BaseValneVikReceive
    {
        [DataMember(Name = "uid")]
        public string Uid { get; set; }

        [DataMember(Name = "clientId")]
        public string ClientId { get; set; }

        [DataMember(Name = "idProviderType")]
        public string IdProviderType { get; set; }
    }
}
