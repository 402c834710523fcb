/*
 * Data contract for one meter reading: a meter code, a double reading value and comments.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
    public class MeterReadInfo
    {
        [DataMember]
        public string meterCode;
        [DataMember]
        public double meterReading;
        [DataMember]
        public string comments;
        /// <summary>
        /// This field is private, but it is marked [DataMember], so DataContractSerializer still
        /// writes and reads it.
        /// </summary>
        [DataMember]
        private List<KeyValuePair<string, string>> additionalParameters;
    }
}
