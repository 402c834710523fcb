/*
 * A mutable generic pair whose Key and Value are both data members, so DataContractSerializer
 * writes them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
    public class KeyValuePair<TKey, TValue>
    {
        [DataMember]
        public TKey Key { get; set; }

        [DataMember]
        public TValue Value { get; set; }
    }
}
