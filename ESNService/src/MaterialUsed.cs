/*
 * Carries one material used: item, quantity, serial number and extra key/value pairs, as
 * data-contract members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
   public class MaterialUsed
    {
        [DataMember]
        public string Item;
        /// <summary>
        /// A double, so fractional amounts such as 1.5 are kept, unlike the integer Quantity on
        /// Item.
        /// </summary>
        [DataMember]
        public double Quantity;
        [DataMember]
        public string SerialNumber;
        [DataMember]
        public List<KeyValuePair<string, string>> AdditionalParameters;
    }
}
