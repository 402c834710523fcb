/*
 * Carries one invoice number as its single data-contract member.
 */
using System.Runtime.Serialization;

namespace PriviLix.GARBERO.ESNService
{
   [DataContract]
   public class Invoices
    {
        [DataMember]
        public string InvoiceNumber;
    }
}
