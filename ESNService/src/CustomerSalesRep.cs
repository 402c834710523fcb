/*
 * Carries only a customer number as its single data-contract member.
 */
using System.Runtime.Serialization;

namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
    public class CustomerSalesRep
        {
            [DataMember]
            public string CustomerNumber;
        
        }
}
