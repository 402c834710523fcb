/*
 * Gives the per-customer invoice list its own serializable named list type.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class InvoiceListByCustomer : List<InvoiceByCustomerResponse>
    { }
}
