/*
 * Data contract that names a hold code and the DateTime to set it, with the same shape as the
 * release-hold contract. An unset date is DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
    public class DHD_SetHolds
    {
        [DataMember]
        public string OnHoldCodeNumber;
        [DataMember]
        public DateTime SetHoldDate;
        [DataMember]
        public List<KeyValuePair<string, string>> aAdditionalParameters;
    }
}
