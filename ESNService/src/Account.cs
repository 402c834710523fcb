/*
 * Carries one account identifier and its last audit date, both serialized as data-contract
 * members.
 */
using System;
using System.Runtime.Serialization;


namespace PriviLix.GARBERO.ESNService
{
   [DataContract]
    public class Account
    {
       [DataMember]
       public string AccountID;
       [DataMember]
       public DateTime LastAuditDate;
    }
}
