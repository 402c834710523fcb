/*
 * Holds a full vendor record: address and contact details, purchase contacts, credit limit, flags,
 * EFT bank details, note link, and RelatedEntity references for defaults, contacts, ordering, tax
 * and terms; every reference starts null until assigned.
 */
using System;

namespace SyviZo.Models
{
    public class ESN_Vendor
    {
        /// <summary>
        /// VendorId is an int, so it reads 0 when the record is built without one.
        /// </summary>
        public int VendorId { get; set; }
        public string VendorNumber { get; set; }
        public string VendorName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string ContactName { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string WebSite { get; set; }
        public string PurchaseContactName { get; set; }
        public string PurchasePhone { get; set; }
        public string PurchaseFax { get; set; }
        public string PurchaseEmail { get; set; }
        public RelatedEntity Term { get; set; }
        public RelatedEntity ShipMethod { get; set; }
        public string EIN { get; set; }
        public string VendorAccountNumber { get; set; }
        /// <summary>
        /// A double, so fractional limits are held in binary floating point rather than decimal.
        /// </summary>
        public double CreditLimit { get; set; }
        public Boolean Do1099 { get; set; }
        public Boolean Hold { get; set; }
        public string Remarks { get; set; }
        public Boolean Active { get; set; }
        /// <summary>
        /// Create and update dates are nullable, as is ActivePrenoteDate below.
        /// </summary>
        public DateTime? CreateDate { get; set; }
        public DateTime? LastUpdate { get; set; }
        public Boolean HasAttachments { get; set; }

        /// <summary>
        /// The EFT group below pairs an enable flag with account, routing and notification fields;
        /// PendingPrenote and ActivePrenoteDate sit alongside them.
        /// </summary>
        public RelatedEntity OnHoldCode { get; set; }
        public Boolean EFTEnabled { get; set; }
        public RelatedEntity EFTAccountType { get; set; }
        public string EFTAccountNumber { get; set; }
        public string EFTRoutingNumber { get; set; }
        public string EFTNotificationName { get; set; }
        public string EFTNotificationPhone { get; set; }
        public string EFTNotificationEmail { get; set; }
        public string EFTNotificationBcc { get; set; }
        public string EFTBankAccountName { get; set; }
        public Boolean PendingPrenote { get; set; }
        public DateTime? ActivePrenoteDate { get; set; }

        /// <summary>
        /// Unlike ESN_Branch and ESN_Dept, NoteID is a plain int here, so an unset note reads 0
        /// rather than null.
        /// </summary>
        public int NoteID { get; set; }
        public int NoteCount { get; set; }

        public RelatedEntity DefaultAccount { get; set; }
        public RelatedEntity DefaultDept { get; set; }
        public RelatedEntity DefaultBranch { get; set; }
        public RelatedEntity TrackingConfig { get; set; }
        public RelatedEntity Contact { get; set; }
        public RelatedEntity PurchaseContact { get; set; }
        public RelatedEntity ReturnContact { get; set; }
        public RelatedEntity OrderMethod { get; set; }
        public RelatedEntity ProcessorVendor { get; set; }
        public RelatedEntity DefaultDistributionCode { get; set; }
        public RelatedEntity DefaultDivision { get; set; }
        public RelatedEntity TaxCode { get; set; }
        public RelatedEntity TaxExemptCode { get; set; }
        /// <summary>
        /// Taxable is a bool on the model, while the tax and exempt codes are RelatedEntity
        /// references that may be null.
        /// </summary>
        public bool Taxable { get; set; }
    }
}
