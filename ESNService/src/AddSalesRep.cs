/*
 * Carries a customer number, a sales rep number and an email address as three data-contract
 * members for adding a sales rep.
 */
using System.Runtime.Serialization;


namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
   public class AddSalesRep
    {
         [DataMember]
     public string CustomerNumber;
     [DataMember]
     public string SalesRepNumber;
     [DataMember]
     public string EmailAddress;
    }
}
