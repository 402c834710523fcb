using System.Collections.Generic;

namespace SyviZo.DTOs
{
    /// <summary>
    /// Supplier invoice against purchase order receipts, with extra expense (freight) lines and
    /// overrides applied to every receipt line.
    /// </summary>
    public class POInvoice : APInvoiceHeader
    {
        public List<string> ReceiptNumbers { get; set; }
        public List<POInvoiceExpenseItem> ExpenseItems { get; set; }
        public string DistributedCapitalizedExpense { get; set; }
        public string ReceiptItemsTaxable { get; set; }
        public string ReceiptItemsTaxFlag { get; set; }
        public string ReceiptItemsTaxCode { get; set; }
        public string ReceiptItemsTaxExemptCode { get; set; }
        public string ReceiptItemsExcludeFromTermsDiscount { get; set; }
        public string ReceiptItemsExcludeFreightFromTermsDiscount { get; set; }
        public string ReceiptItemsUpdateVendorCost { get; set; }
    }

    /// <summary>
    /// One expense item line of a P/O invoice; empty Dept, ExpenseAccount and Branch fall back to
    /// the item's expense code and the invoice branch.
    /// </summary>
    public class POInvoiceExpenseItem
    {
        public string ItemNumber { get; set; }
        public string Description { get; set; }
        public string Cost { get; set; }
        public string Quantity { get; set; }
        public string Dept { get; set; }
        public string ExpenseAccount { get; set; }
        public string Branch { get; set; }
        public string Taxable { get; set; }
        public string TaxFlag { get; set; }
        public string TaxCode { get; set; }
        public string TaxExemptCode { get; set; }
        public string ExcludeFromTermsDiscount { get; set; }
    }
}
