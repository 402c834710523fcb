/*
 * Carries a customer number, a sales rep number and an email address as data-contract members for
 * deleting a sales rep.
 */
using System.Runtime.Serialization;

namespace PriviLix.GARBERO.ESNService
{
 [DataContract]
   public class DeleteSalesRep
    {
     [DataMember]
     public string CustomerNumber;
     [DataMember]
     public string SalesRepNumber;
     [DataMember]
     public string EmailAddress;
    }
}
