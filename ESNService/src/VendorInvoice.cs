/*
 * Carries one vendor invoice number as its single data-contract member.
 */
using System.Runtime.Serialization;

namespace PriviLix.GARBERO.ESNService
{
   [DataContract]
   public class VendorInvoice
    {
       [DataMember]
       public  string VendorInvoiceNumber;
    }
}
