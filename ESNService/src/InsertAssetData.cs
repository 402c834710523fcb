/*
 * Carries asset data to insert: an asset id, MAC and IP addresses, a last audit date and a list of
 * meter readings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace PriviLix.GARBERO.ESNService
{
   [DataContract]
    public class InsertAssetData
    {
        [DataMember]
        public string AssetID;
        [DataMember]
        public string MACAddress;
        [DataMember]
        public string IPAddress;
        [DataMember]
        public DateTime LastAuditDate;
        /// <summary>
        /// No initializer, so Meters is null until a caller assigns a list.
        /// </summary>
        [DataMember]
        public List<InsMeters> Meters;
    }

    /// <summary>
    /// Each entry holds a meter code, reading date, double reading and a status message.
    /// </summary>
    public class InsMeters 
    {
        [DataMember]
        public string MeterCode;
        [DataMember]
        public DateTime MeterDate;
        [DataMember]
        public double MeterReading;
        [DataMember]
        public string StatusMessage;
    }
}
