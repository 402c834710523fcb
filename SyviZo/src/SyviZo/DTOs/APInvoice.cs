/*
 * Describes a payable invoice: the header fields it inherits, purchaser, order and job references,
 * and a list of charge lines, each holding its amount, account coding, related lease, contract,
 * equipment and tax details as text.
 */
using System.Collections.Generic;

namespace SyviZo.DTOs
{
    public class APInvoice : APInvoiceHeader
    {
        public string Purchaser { get; set; }
        public string PONumber { get; set; }
        public string JobNumber { get; set; }
        /// <summary>
        /// Null until a caller assigns a list.
        /// </summary>
        public List<APInvoiceCharge> Charges { get; set; }
    }
    
    public class APInvoiceCharge
    {
        public string Description { get; set; }
        /// <summary>
        /// Held as text, as are the dates and flags below, so no numeric or date check happens when
        /// a value is assigned.
        /// </summary>
        public string Amount { get; set; }
        public string GLAccount { get; set; }
        public string Dept { get; set; }
        public string Branch { get; set; }
        public string DistributionCode { get; set; }
        public string FixedAsset { get; set; }
        public string LeaseNumber { get; set; }
        public string SubLeaseNumber { get; set; }
        public string CustomerNumber { get; set; }
        public string ContractNumber { get; set; }
        public string CoverageFromDate { get; set; }
        public string CoverageToDate { get; set; }
        public string EquipmentNumber { get; set; }
        public string ServiceableItem { get; set; }
        public string CustomerInvoice { get; set; }
        public string JobNumber { get; set; }
        /// <summary>
        /// These two flags default to the text "false"; every other charge field starts null.
        /// </summary>
        public string DistributeToMultipleEquipmentOnContract { get; set; } = "false";
        public string Taxable { get; set; }
        public string TaxFlag { get; set; }
        public string TaxCode { get; set; }
        public string TaxExemptCode { get; set; }
        public string ExcludeFromTermsDiscount { get; set; } = "false";
    }
}
