namespace SolmeNo
{
    /// <summary>
    /// An ESN_ARInvoice_Misc object holds Constructor properties specific to miscellaneous bill invoices. 
    /// Misc invoices are for miscellaneous items such as a non-taxable fee or charge.
    /// </summary>
    /// 

    using System.Collections.Generic;
    /// <summary>
    /// Misc invoice with its own line list; Details is null until assigned.
    /// </summary>
    public class ESN_ARInvoice_Misc : ESN_ARInvoice
    {
        public List<ESN_ARInvoice_Misc_Detail> Details { get; set; }
    }

    public class ESN_ARInvoice_Misc_Detail
    {
       public int InvoiceId { get; set; }
       public string Description { get; set; }
       public decimal Amount { get; set; }
    }
}
