// Stand-in for the ERP's business layer (DG.EA.BL), which is not served.
// Used by the tax engines of quateMex. A document's tax details collect the basis of its
// lines (unit amount times quantity, per branch and division) and carry the engines' results; the
// ERP's item, flag and invoice-limit tax exceptions are not applied. The client registry holds
// what the ERP loads at sign-in: here it starts empty and whoever hosts the engines fills it.
// Loading and saving tax authorities, codes, flags and exceptions is the ERP's own work and is
// refused with a NotSupportedException.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.DB;
using DG.DB.Utils;
using DG.Utils;

namespace DG.EA.BL
{
    public class CoShTaxDetails : CoCollection<CoShTaxDetail>
    {
        public CoShTaxDetails() { EnableKeyedAccess(); }

        public string TempTransReferenceNumber { get; set; }
        public currency TempTotalAmount { get; set; }

        private List<CoShTaxDetail> _cleared;

        public currency TotalTax
        {
            get { return Items.Aggregate((currency)0, (total, d) => total + d.Amount); }
        }

        /// <summary>
        /// The details as they stood before the last Clear(), which empties the collection but
        /// not this; the current details while it was never cleared.
        /// </summary>
        public List<CoShTaxDetail> Cache
        {
            get { return _cleared ?? Items; }
        }

        private List<CoShTaxDetail> Items
        {
            get { return Enumerable.Range(0, Count).Select(i => this[i]).ToList(); }
        }

        public new void Clear()
        {
            _cleared = Items;
            base.Clear();
        }

        public CoShTaxDetail this[string sKey] { get { return get_ItemByKey(sKey); } }

        /// <summary>
        /// A new number under which an outside engine keeps the calculation until it is committed.
        /// </summary>
        public void GenerateTempTransRefNumber()
        {
            TempTransReferenceNumber = "TMP" + Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant();
        }
    }

    public class CoShTaxDetail : ICoCollectable
    {
        public enum enumDetailType { INTAX = 1, NONTAX = 2 }

        public int DetailType { get; set; }
        public int TaxCodeID { get; set; }
        public int TaxAuthorityID { get; set; }
        public string TaxAuthorityDescription { get; set; }
        public int LiabilityGLID { get; set; }
        public int VatInputLiabilityGLID { get; set; }
        public int TaxConsumptionTypeID { get; set; }
        public int TaxFlagID { get; set; }
        public string TaxFlagCode { get; set; }
        public int TaxFlags { get; set; }
        public bool Taxable { get; set; }
        public int TaxExemptCodeID { get; set; }
        public int BranchID { get; set; }
        public int DivisionID { get; set; }
        public int BalanceSheetGroupID { get; set; }
        public double Rate { get; set; }
        public currency OrigBasis { get; set; }
        public currency CalcBasis { get; set; }
        public currency Taxed { get; set; }
        public currency NonTaxed { get; set; }
        public currency NRAmount { get; set; }
        public currency Amount { get; set; }
        public int UsedCount { get; set; }
        public bool SaveMe { get; set; }
        public int InvoiceExceptionID { get; set; }
        public int ItemUnitExceptionID { get; set; }
        public int TaxFlagExceptionID { get; set; }
        public CoShTaxException InvoiceLimitException { get; private set; } = new CoShTaxException();
        public CoShTaxException ItemUnitException { get; private set; } = new CoShTaxException();
        public CoShTaxException TaxFlagException { get; private set; } = new CoShTaxException();
        public List<CoShTaxDetail> Distributions { get; private set; } = new List<CoShTaxDetail>();
        public int DistributionIndexWithLargestAmount { get; set; }

        /// <summary>
        /// Tax code, authority, flag ID, flag bits, detail type, taxability (1/0) and exempt code.
        /// </summary>
        public string GetKey
        {
            get { return TaxCodeID + "-" + TaxAuthorityID + "-" + TaxFlagID + "-" + TaxFlags + "-" + DetailType + "-" + (Taxable ? "1" : "0") + "-" + TaxExemptCodeID; }
        }

        /// <summary>
        /// The ledger segment a distribution posts to: branch, division and balance sheet group.
        /// </summary>
        public string GetPartionKey()
        {
            return BranchID + "-" + DivisionID + "-" + BalanceSheetGroupID;
        }

        public CoShTaxDetail ShallowCopyOf()
        {
            return (CoShTaxDetail)MemberwiseClone();
        }

        public CoShTaxDetail CopyOf()
        {
            CoShTaxDetail copy = ShallowCopyOf();
            copy.Distributions = Distributions.Select(d => d.CopyOf()).ToList();
            return copy;
        }

        /// <summary>
        /// Clears the amounts and bases of an earlier calculation.
        /// </summary>
        public void Reset()
        {
            ResetBasises();
            Amount = NRAmount = Taxed = NonTaxed = 0;
        }

        public void ResetBasises()
        {
            OrigBasis = CalcBasis = 0;
            UsedCount = 0;
            Distributions.Clear();
        }

        /// <summary>
        /// Adds a line's basis, quantity times unit amount, to this detail and to its branch and
        /// division's distribution.
        /// </summary>
        public void GetItemUnitBasis(string sModule, double dQuantity, currency cUnitAmount, int iBranchID, int iDivisionID, int iBalanceSheetGroupID)
        {
            currency cBasis = (currency)((double)cUnitAmount * dQuantity);
            OrigBasis += cBasis;
            UsedCount += 1;
            CoShTaxDetail dist = Distributions.Find(d => d.BranchID == iBranchID && d.DivisionID == iDivisionID);
            if (dist == null)
            {
                dist = new CoShTaxDetail { BranchID = iBranchID, DivisionID = iDivisionID, BalanceSheetGroupID = iBalanceSheetGroupID, DetailType = DetailType };
                Distributions.Add(dist);
            }
            dist.OrigBasis += cBasis;
        }

        /// <summary>
        /// The taxed basis: all of the collected basis.
        /// </summary>
        public void GetTaxFlagBasis(string sModule)
        {
            CalcBasis = OrigBasis;
            Distributions.ForEach(d => d.CalcBasis = d.OrigBasis);
        }
    }

    public class CoShTaxException
    {
        public int ExceptionID { get; set; }
        public bool UsesProc { get; set; }

        public void Load(int iExceptionID) { throw Lookup.NotHere("Loading a tax exception"); }

        public currency CalcInvoiceTaxLimit(string sModule, currency cTaxAmount, string sDetailValues, ref bool bExceptionTaken) { throw Lookup.NotHere("A tax exception's limit"); }
    }

    public class CoShTaxAuthority
    {
        public int TaxAuthorityID { get; set; }
        public string TaxAuthority { get; set; }
        public string Description { get; set; }
        public string State { get; set; }
        public bool Active { get; set; }
        public int AuthorityTypeID { get; set; }
        public int TaxConsumptionTypeID { get; set; }
        public double Rate { get; set; }
        public int TaxFlags { get; set; }
        public int LiabilityGLID { get; set; }
        public int VendorID { get; set; }

        public CoShTaxAuthority Load(int iTaxAuthorityID) { throw Lookup.NotHere("Loading a tax authority"); }
        public int Save() { throw Lookup.NotHere("Saving a tax authority"); }
    }

    public class CoShTaxCode
    {
        public string TaxCode { get; set; }
        public string Description { get; set; }
        public bool Active { get; set; }
        public bool SystemCode { get; set; }

        public int Create() { throw Lookup.NotHere("Creating a tax code"); }
    }

    public class CoSHTaxCodeDetail
    {
        public enum enConsumptionType { Regular = 1, Consumption = 2 }
        public enum enReconciliationCode { OptionOff, OptionOn }
    }

    public class CoSHTaxFlag
    {
        public enum enFlagType { BaseFlag, SubFlag, Exception }

        public int TaxFlagID { get; set; }
        public string TaxFlag { get; set; }
        public string Description { get; set; }
        public int BitValue { get; set; }
        public bool Active { get; set; }
        public enFlagType FlagType { get; set; }
        public int BaseFlagID { get; set; }

        public void Save() { throw Lookup.NotHere("Saving a tax flag"); }
    }

    /// <summary>
    /// The tax flags the ERP loaded; an unknown flag gives null.
    /// </summary>
    public class CoSHTaxFlagsCache : List<CoSHTaxFlag>
    {
        public CoSHTaxFlag GetTaxFlagByID(int iTaxFlagID) { return Find(f => f.TaxFlagID == iTaxFlagID); }
        public CoSHTaxFlag GetTaxFlagByName(string sTaxFlag) { return Find(f => f.TaxFlag == sTaxFlag); }
    }

    public class CoClientRegistry
    {
        public CoSHTaxFlagsCache TaxFlagsCache { get; } = new CoSHTaxFlagsCache();
        public bool IncludeNonBillableItemsOnTaxDetails { get; set; }
        public bool ReconcileAndAdjustTaxCalculations { get; set; }
    }

    /// <summary>
    /// Sums amounts by key, keeping the keys in the order they first came.
    /// </summary>
    public class CoAggregatorCurrency
    {
        private readonly List<KeyValuePair<string, currency>> _items = new List<KeyValuePair<string, currency>>();

        public void Append(string sKey, currency cAmount)
        {
            int i = _items.FindIndex(p => p.Key == sKey);
            if (i < 0)
                _items.Add(new KeyValuePair<string, currency>(sKey, cAmount));
            else
                _items[i] = new KeyValuePair<string, currency>(sKey, _items[i].Value + cAmount);
        }

        public int Count() { return _items.Count; }
        public string ItemKey(int i) { return _items[i].Key; }
        public currency ItemAmount(int i) { return _items[i].Value; }
        public void Clear() { _items.Clear(); }
    }
}
