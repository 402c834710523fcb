namespace SyviZo.DTOs
{
    /// <summary>
    /// Header fields shared by A/P and P/O supplier invoices; like the charge lines, every value
    /// is text that the consumer parses.
    /// </summary>
    public class APInvoiceHeader
    {
        public string VendorNumber { get; set; }
        public string InvoiceNumber { get; set; }
        public string InvoiceType { get; set; }
        public string Date { get; set; }
        public string DueDate { get; set; }
        public string Description { get; set; }
        public string Remarks { get; set; }
        public string BranchNumber { get; set; }
        public string AccountPayableAccount { get; set; }
        public string Term { get; set; }
        public string TermDiscountDate { get; set; }
        public string TermDiscountRate { get; set; }
        public string OnHoldCode { get; set; }
        public string Taxable { get; set; }
        public string TaxCode { get; set; }
        public string TaxExemptCode { get; set; }
        public string CoverageFromDate { get; set; }
        public string CoverageToDate { get; set; }
    }
}
