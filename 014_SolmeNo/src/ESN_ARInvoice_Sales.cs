using System.Collections.Generic;

namespace SolmeNo
{
    /// <summary>
    /// Sales invoice whose lines live in SalesDetails; the list starts null.
    /// </summary>
    public class ESN_ARInvoice_Sales :ESN_ARInvoice
    {
        
        public List<ESN_ARInvoice_Sales_Detail> SalesDetails { get; set; }

    }
}
