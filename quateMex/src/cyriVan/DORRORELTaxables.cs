/*
 * Describes a transaction to be taxed: DORRORELTaxables holds header data, ship-from and ship-to
 * addresses, and a Lines list of DORRORELTaxableLine, and each line may carry its own
 * DORRORELTaxableAddress values.
 */
using System;
using System.Collections.Generic;
// Standard APIs

using DG;
using DG.DB;
// Board ERP DG Object Libraries

namespace cyriVan
{
    public class DORRORELTaxables
    {
        public DORRORELTaxableAddress shipFrom;
        public DORRORELTaxableAddress shipTo;   
        public string Company;
        public string CompanyLocation;
        /// <summary>
        /// Starts empty, so the list is not null right after construction.
        /// </summary>
        public List<DORRORELTaxableLine> Lines = new List<DORRORELTaxableLine>();
        public string TransModule;
        public string TransNumber;
        public DateTime TransDate;
        public DateTime VoidTransDateOrig;
        public bool IsVoid;
        public bool InfoOnly;
        
        public currency DiscountAmount;

        public string Customer;
        public string CustomerTaxExemptionNo;
        public int CustomerTaxExemptCodeID;
        public string SalesRep;
        /// <summary>
        /// Stays "USD" when a caller never sets it.
        /// </summary>
        public string CurrencyCode = "USD";
    }

    public class DORRORELTaxableLine
    {
        public int BranchID;
        public int DivisionID;
        public int BalanceSheetGroupID;
        public bool IsTaxable;
        public int TaxFlag;
        public int TaxFlagID;
        public int TaxCodeID;
        public int TaxExemptCodeID;
        
        public string LineNumber;
        public string Description;
        public string LineItemCode;
        public double LineQuantity;
        public currency LineUnitAmount;
        /// <summary>
        /// Recomputed on every read by converting LineUnitAmount to double, multiplying by
        /// LineQuantity and converting back. For example, a unit amount of 2.50 with quantity 4
        /// yields 10.00. Changing either input changes the next read.
        /// </summary>
        public currency LineAmount
        {
            get
            {
                return (currency) ( (double) LineUnitAmount * LineQuantity );
            }
        }

        public bool IsDiscounted;

        public string CustomerTaxExemptionNo;

        /// <summary>
        /// Separate from the header's shipFrom and shipTo; both stay null unless set.
        /// </summary>
        public DORRORELTaxableAddress shipFrom;
        public DORRORELTaxableAddress shipTo;

        public string Ref1;
        public string Ref2;

        public string AvaTaxCategory;
        public string AvaTaxUsageType;
    }

    public class DORRORELTaxableAddress
    {
        public string Address;
        public string City;
        public string Zip;
        public string Region;
        public string Country;        
    }
    
}
