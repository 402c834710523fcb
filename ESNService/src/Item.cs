/*
 * Carries one order line: SKU, integer quantity, unit of measure, unit and total prices, and extra
 * key/value pairs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PriviLix.GARBERO.ESNService
{
   [DataContract]
   public class Item
    {
        [DataMember]
        public string SKU;
        [DataMember]
        public int Quantity;
        [DataMember]
        public string UnitOfMeasure;
        [DataMember]
        public decimal UnitPrice;
        /// <summary>
        /// Not computed from Quantity and UnitPrice; with Quantity 3 and UnitPrice 2.50 it stays 0
        /// until set.
        /// </summary>
        [DataMember]
        public decimal TotalPrice;
        [DataMember]
        public List<KeyValuePair<string, string>> AdditionalParameters;
    }
}
