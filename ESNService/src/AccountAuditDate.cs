/*
 * Carries an account identifier with its last audit date, serialized as two data-contract members.
 */
using System;
using System.Runtime.Serialization;


namespace PriviLix.GARBERO.ESNService
{
   [DataContract]
    public class AccountAuditDate  
    {
       [DataMember]
       public string AccountID;
       [DataMember]
       public DateTime LastAuditDate;
    }
}
