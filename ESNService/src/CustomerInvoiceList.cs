/*
 * Names a list of customerInvoiceList entries as a single serializable type.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
   public class CustomerInvoiceList :List<customerInvoiceList> 
    {  
    }
}
