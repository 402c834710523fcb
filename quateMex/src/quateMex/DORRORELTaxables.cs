using System.Collections.Generic;
using System.Linq;
using DG.Utils;
using System;
using DG.DB;
using DG.EA.BL;

namespace quateMex
{
    /// <summary>
    ///     DORRORELTaxables represents the properties of a taxable transaction.
    /// </summary>
    public class DORRORELTaxables {

        /// <summary>
        /// Bill-to, ship-from and ship-to apply to the whole document. A null address is sent as
        /// null by the mapper.
        /// </summary>
        public DORRORELTaxableAddress BillToAddress;

        public DORRORELTaxableAddress ShipFromAddress;

        public DORRORELTaxableAddress ShipToAddress;

        /// <summary>
        ///     Company represents the company ID.
        /// </summary>
        public string Company;

        /// <summary>
        ///     CompanyLocation represents the branch ID.
        /// </summary>
        public string CompanyLocation;

        /// <summary>
        ///     BillToCustomerECN represents the Electronic Customer Number.
        /// </summary>
        public string BillToCustomerECN;

        /// <summary>
        ///     BillToCustomerNumber represents the customer code.
        /// </summary>
        public string BillToCustomerNumber;

        /// <summary>
        ///     BilltoCustomerTaxExemptCodeID represents the customer exemption code.
        /// </summary>
        public int BilltoCustomerTaxExemptCodeID;

        /// <summary>
        /// The Exactor mapper does not read this field.
        /// </summary>
        public currency DiscountAmount;

        /// <summary>
        /// Starts empty, never null. Each entry becomes exactly one request line item, in the same
        /// order.
        /// </summary>
        public List<DORRORELTaxableLine> Lines = new List<DORRORELTaxableLine>();

        public string SalesRep;

        public string TransModule;

        /// <summary>
        ///     TransNumber represents the transaction number.
        /// </summary>
        public string TransNumber;

        /// <summary>
        ///     TransDate represents the transaction date.
        /// </summary>
        public DateTime TransDate;

        /// <summary>
        ///     VoidTransDateOrig represents the transaction date of the original transaction.
        /// </summary>
        public DateTime VoidTransDateOrig;

        /// <summary>
        ///     IsVoid indicates whether this is a cancelled invoice or not.
        /// </summary>
        public bool IsVoid;

        /// <summary>
        /// The Exactor mapper does not read this flag.
        /// </summary>
        public bool InfoOnly;
    }

}

namespace quateMex
{
    /// <summary>
    /// One taxable line of a document. Per-line ShipFrom and ShipTo are mapped separately from the
    /// document-level addresses.
    /// </summary>
    public class DORRORELTaxableLine
    {
        /// <summary>
        ///     IsDiscounted represents line discount
        /// </summary>
        public bool IsDiscounted ;

        /// <summary>
        ///     IsTaxable represents identify whether misc charge is taxable
        /// </summary>
        public bool IsTaxable ;

        /// <summary>
        /// Calculated through double, not decimal, so a fractional cent can appear. Example: unit
        /// 12.50 times quantity 3 gives 37.50.
        /// </summary>
        public currency LineAmount
        {
            get { return (currency)((double)LineUnitAmount * LineQuantity); }
        }

        /// <summary>
        /// Lines with equal key parts share a key. Example: jurisdiction "J", tax code 4, branch 2,
        /// division 1, group 7, taxable, exempt code 0 gives "J-4-2-1-7-True-0".
        /// </summary>
        public string GetPartionKey(string jurisdiction)
        {
            return String.Join("-", new List<string>(){ jurisdiction
                , TaxCodeID.ToString()
                , BranchID.ToString()
                , DivisionID.ToString()
                , BalanceSheetGroupID.ToString()
                , IsTaxable.ToString()
                , TaxExemptCodeID.ToString()
            });   
        }

        /// <summary>
        ///     LineQuantity represents quantity of a taxable
        /// </summary>        
        /// <remarks>
        ///     The quantity of goods or services on which tax is calculated.
        /// </remarks>
        public double LineQuantity ;

        public int BalanceSheetGroupID ;

        public int BranchID ;

        public int DivisionID ;

        /// <summary>
        ///     TaxCodeID represents Tax code identifier
        /// </summary>
        public int TaxCodeID ;

        /// <summary>
        ///     TaxExemptCodeID represents identifies customer exemption code
        /// </summary>
        public int TaxExemptCodeID;

        public int TaxFlagBitValue;

        public int TaxFlagID ;

        /// <summary>
        ///     TaxFlagName (SKU) represents the taxable type.
        /// </summary>
        public string TaxFlagName ;

        /// <summary>
        ///     LineUnitAmount represents the unit amount of the line.
        /// </summary>
        public currency LineUnitAmount ;

        public string AvaTaxCategory ;

        public string AvaTaxUsageType ;

        public string CustomerTaxExemptionNo;

        public string Description ;

        public string LineItemCode ;

        public DORRORELTaxableAddress ShipFrom;

        public DORRORELTaxableAddress ShipTo;

        /// <summary>
        /// Sent to the service with a leading underscore. Tax details come back carrying that
        /// underscored form.
        /// </summary>
        public string LineNumber;
    }
}
namespace quateMex
{
    public class DORRORELTaxableAddress
    {
        /// <summary>
        /// StreetAddressSplit always returns exactly this many entries.
        /// </summary>
        private const int MAX_ADDRESS_LINES = 5;

        public string Address { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string Name { get; set; }
        public string Region { get; set; }
        public string Zip { get; set; }

        /// <summary>
        /// Only "\r\n" separates lines, so a bare "\n" stays inside one line. Blank input gives
        /// five empty strings. Example: "A\r\nB" gives A, B, "", "", "".
        /// </summary>
        public List<string> StreetAddressSplit()
        {
            // awkward splitting by newline
            var ss = new List<string>((Address != null ? Address.Trim() : "").Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));

            for (int i = MAX_ADDRESS_LINES - ss.Count; i > 0; i--)
                ss.Add("");

            // in case they pass more lines than we accept
            if (ss.Count > MAX_ADDRESS_LINES)
                return ss.Take(MAX_ADDRESS_LINES).ToList();

            return ss;
        }

        /// <summary>
        /// True only when every part, Name included, is null, empty or whitespace.
        /// </summary>
        public bool IsEmpty()
        {
            return String.IsNullOrWhiteSpace(Address)
            && String.IsNullOrWhiteSpace(City)
            && String.IsNullOrWhiteSpace(Country)
            && String.IsNullOrWhiteSpace(Name)
            && String.IsNullOrWhiteSpace(Region)
            && String.IsNullOrWhiteSpace(Zip);
        }

        /// <summary>
        /// Always returns true, even when the region or zip is blank.
        /// </summary>
        public bool IsValidForTaxCalc()
        {
            if (string.IsNullOrWhiteSpace(Region))
            {
                // no region
                //   null/empty/whitespace regions accepted
            }

            if (string.IsNullOrWhiteSpace(Zip))
            {
                // no zip
                //   null/empty/whitespace zips accepted
            }

            return true;
        }
    }
}
namespace quateMex
{
    /// <summary>
    ///     DORRORELTaxDetail represents a calculated tax detail line.
    /// </summary>
    public class DORRORELTaxDetail
    {

        /// <summary>
        ///     IsTaxable represents taxable indicator
        /// </summary>
        public bool IsTaxable { get; set; }

        public decimal Exemption { get; set; }

        public decimal NonTaxable { get; set; }

        public decimal Tax { get; set; }

        public decimal TaxCalculated { get; set; }

        public decimal Taxable{ get; set; }

        public double Rate { get; set; }

        public int BalanceSheetGroupID { get; set; }

        public int BranchID { get; set; }

        public int DivisionID { get; set; }

        public int OriginalTaxFlagID { get; set; }

        public int TaxAuthorityType { get; set; }

        public int TaxCodeID { get; set; }

        public int TaxExemptCodeID { get; set; }

        public int TaxFlag { get; set; }

        public string Country{ get; set; }

        public string JurisCode { get; set; }

        public string JurisName { get; set; }

        public string JurisType { get; set; }

        public string LineNumber{ get; set; }

        public string RateType { get; set; }

        public string Region { get; set; }

        /// <summary>
        ///     StateAssignedNo represents State assigned number
        /// </summary>
        public string StateAssignedNo{ get; set; }

        public string TaxCode { get; set; }

        public string TaxGroup { get; set; }

        public string TaxName { get; set; }

        public string TaxType { get; set; }
    }
}

namespace quateMex {
    /// <summary>
    ///     DORRORELTaxResult represents the result of a tax calculation.
    /// </summary>
    public class DORRORELTaxResult {

        public currency TotalAmount;

        public decimal TotalTaxCalculated { get; set; }

        public string TransactionID { get; set; }

        public List<DORRORELTaxDetail> TaxDetails = new List<DORRORELTaxDetail>();
    }
}
namespace quateMex {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// RemoveAll changes the caller's list: blank entries are removed from it, not from a copy.
    /// </summary>
    public class ShareMe
    {
        public static string JoinNonEmptyStrings(string delim, List<string> ss)
        {
            if (delim == null || ss == null) return "";

            ss.RemoveAll(s => String.IsNullOrWhiteSpace(s));
            return String.Join(delim, ss);                
        }
    }
}
