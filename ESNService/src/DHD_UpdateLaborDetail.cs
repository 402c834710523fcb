/*
 * Data-contract request that updates one labor record: technician, activity code, start and end
 * times, remarks and notes, with optional key-value extras.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
    public class DHD_UpdateLaborDetail
    {
        [DataMember]
        public int LaborDetailID;
        [DataMember]
        public string TechnicianNumber;
        [DataMember]
        public string ActivityCode;
        /// <summary>
        /// DateTime fields can't be null, so a time that is never set reads as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime StartDateTime;
        [DataMember]
        public DateTime EndDateTime;
        [DataMember]
        public string Remarks;
        [DataMember]
        public string Notes;
        [DataMember]
        public List<KeyValuePair<string, string>> aAdditionalParameters;
    }

}
