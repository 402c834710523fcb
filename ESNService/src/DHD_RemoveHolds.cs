/*
 * Data contract that names a hold code as a string and the DateTime to release it. An unset date
 * is DateTime.MinValue, never null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
    public class DHD_RemoveHolds
    {
        [DataMember]
        public string OnHoldCodeNumber;
        [DataMember]
        public DateTime ReleaseHoldDate;
        [DataMember]
        public List<KeyValuePair<string, string>> aAdditionalParameters;
    }
}
