/*
 * Holds the outcome of a tax calculation for one document: DORRORELTaxResult carries header
 * totals, dates and status flags, and its TaxDetails list holds one DORRORELTaxDetail per entry.
 * Neither class has behaviour; callers only set and read values. Several detail members (BranchID,
 * DivisionID, BalanceSheetGroupID, IsTaxable, TaxFlag, TaxCodeID, TaxExemptCodeID) share names and
 * types with fields of DORRORELTaxableLine in the taxable input model.
 */
using System;
using System.Collections.Generic;
// Standard APIs

using DG;
using DG.DB;
// Board ERP DG Object Libraries

namespace cyriVan
{    
    /// <summary>
    /// No property has an initializer, so unset DateTime members stay at DateTime.MinValue and
    /// unset strings stay null; callers must check for these before use.
    /// </summary>
    public class DORRORELTaxResult
    {
        public string DocCode
        {
            get;
            set;
        }

        public DateTime DocDate
        {
            get;
            set;
        }
        public bool Locked
        {
            get;
            set;
        }
        public bool Reconciled
        {
            get;
            set;
        }
        public DateTime TaxDate
        {
            get;
            set;
        }
        public DateTime Timestamp
        {
            get;
            set;
        }
        public decimal TotalDiscount
        {
            get;
            set;
        }
        public decimal TotalExemption
        {
            get;
            set;
        }
        public decimal TotalTax
        {
            get;
            set;
        }        
        public decimal TotalTaxable
        {
            get;
            set;
        }
        public decimal TotalTaxCalculated
        {
            get;
            set;
        }

        /// <summary>
        /// TotalAmount is a public field of type currency rather than a decimal property like the
        /// other totals. Code that enumerates properties will not see it, and it needs a conversion
        /// before it can be compared with them.
        /// </summary>
        public currency TotalAmount;

        public string AdjustmentDescription
        {
            get;
            set;
        }

        public int AdjustmentReason
        {
            get;
            set;
        }        

        /// <summary>
        /// Each instance creates this list empty, so TaxDetails is not null after construction and
        /// a result with no details iterates zero times. As a public field it can still be
        /// replaced, including with null.
        /// </summary>
        public List<DORRORELTaxDetail> TaxDetails = new List<DORRORELTaxDetail>();
    }

    public class DORRORELTaxDetail
    {
        public string TaxCode
        {
            get;
            set;
        }

        /// <summary>
        /// OriginalTaxFlagID corresponds by name to TaxFlagID on DORRORELTaxableLine, while TaxFlag
        /// below corresponds to that line's TaxFlag; the two are separate ints.
        /// </summary>
        public int OriginalTaxFlagID
        {
            get;
            set;
        }

        public string Country
        {
            get;
            set;
        }

        public decimal Exemption
        {
            get;
            set;
        }

        public string JurisCode
        {
            get;
            set;
        }

        public string JurisName
        {
            get;
            set;
        }

        public string JurisType
        {
            get;
            set;
        }

        public decimal NonTaxable
        {
            get;
            set;
        }

        /// <summary>
        /// Rate is a double while every amount here is decimal, so combining it with Taxable or Tax
        /// needs an explicit cast and can carry binary rounding.
        /// </summary>
        public double Rate
        {
            get;
            set;
        }

        public string RateType
        {
            get;
            set;
        }

        public string Region
        {
            get;
            set;
        }

        public string StateAssignedNo
        {
            get;
            set;
        }
        public decimal Tax
        {
            get;
            set;
        }
        public decimal Taxable
        {
            get;
            set;
        }
        public int TaxAuthorityType
        {
            get;
            set;
        }
        public decimal TaxCalculated
        {
            get;
            set;
        }

        public string TaxGroup
        {
            get;
            set;
        }

        public string TaxName
        {
            get;
            set;
        }

        public string TaxType
        {
            get;
            set;
        }

        public int BranchID
        {
            get;
            set;
        }

        public int DivisionID
        {
            get;
            set;
        }

        public int BalanceSheetGroupID
        {
            get;
            set;
        }
        public bool IsTaxable {
            get;
            set;
        }
        public int TaxFlag
        {
            get;
            set;
        }

        public int TaxCodeID
        {
            get;
            set;
        }

        public int TaxExemptCodeID
        {
            get;
            set;
        }       
     }
}
